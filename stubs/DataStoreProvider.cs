// Stand-in for the GeneXus data layer (GeneXus.Data.NTier): runs each cursor's SQL on the context's SQLite connection.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using GeneXus.Application;
namespace GeneXus.Data.NTier
{
	public class CursorDef
	{
		public string Name ;
		public string Sql ;

		public CursorDef( string Name, string Sql )
		{
			this.Name = Name ;
			this.Sql = Sql ;
		}
	}

	public interface IDataStoreHelper
	{
		CursorDef getCursor( int cursor ) ;
	}

	public interface IDataStoreProvider
	{
		void execute( int cursor, Object[] parms ) ;
		short getStatus( int cursor ) ;
		void close( int cursor ) ;
	}

	public class DataStoreProvider : IDataStoreProvider
	{
		IGxContext context ;
		IDataStoreHelper helper ;
		Object owner ;
		Dictionary<int, short> status = new Dictionary<int, short>( ) ;
		Dictionary<int, SqliteDataReader> readers = new Dictionary<int, SqliteDataReader>( ) ;

		public DataStoreProvider( IGxContext context, IDataStoreHelper helper, Object owner )
		{
			this.context = context ;
			this.helper = helper ;
			this.owner = owner ;
		}

		public void execute( int cursor, Object[] parms )
		{
			CursorDef def = helper.getCursor( cursor ) ;
			SqliteCommand cmd = new SqliteCommand( def.Sql, context.Connection ) ;
			foreach ( Object parm in parms )
			{
				cmd.Parameters.Add( new SqliteParameter {Value = parm is DateTime d && d.TimeOfDay.Ticks == 0 ? d.ToString( "yyyy-MM-dd" ) : parm} ) ;
			}
			close( cursor ) ;
			status[cursor] = 0 ;
			try
			{
				readers[cursor] = cmd.ExecuteReader( ) ;
			}
			catch ( SqliteException e ) when ( e.ErrorCode == SQLiteErrorCode.Constraint )
			{
				status[cursor] = 1 ;
				return ;
			}
			SqliteDataReader reader = readers[cursor] ;
			if ( reader.FieldCount == 0 )
			{
				return ;
			}
			if ( ! reader.Read( ) )
			{
				status[cursor] = 101 ;
				return ;
			}
			// The GeneXus provider copies rows into buffers through the helper's getResults
			// method; this stub instead scans the owner's private array fields named after the
			// cursor and copies only the first row.
			foreach ( FieldInfo field in owner.GetType( ).GetFields( BindingFlags.Instance | BindingFlags.NonPublic ) )
			{
				Match m = Regex.Match( field.Name, "^" + def.Name + "_([An])\\d+(\\w+)$" ) ;
				if ( m.Success )
				{
					int i = reader.GetOrdinal( m.Groups[2].Value ) ;
					Type type = field.FieldType.GetElementType( ) ;
					Array buffer = (Array)field.GetValue( owner ) ?? Array.CreateInstance( type, 1 ) ;
					buffer.SetValue( m.Groups[1].Value == "n" ? (Object)reader.IsDBNull( i ) : reader.IsDBNull( i ) ? null : Convert.ChangeType( reader.GetValue( i ), type ), 0 ) ;
					field.SetValue( owner, buffer ) ;
				}
			}
		}

		public short getStatus( int cursor )
		{
			return status[cursor] ;
		}

		public void close( int cursor )
		{
			if ( readers.ContainsKey( cursor ) )
			{
				readers[cursor].Close( ) ;
				readers.Remove( cursor ) ;
			}
		}
	}
}
