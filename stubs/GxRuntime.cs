// Stand-in for the GeneXus runtime (GeneXus.Classes): only the members that facturaelectronica_bc and prcdamenextfecabid call.
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Resources { }
namespace GeneXus.Metadata { }
namespace GeneXus.Cache { }
namespace GeneXus.Http.Server { }
namespace GeneXus.Http.Client { }
namespace GeneXus.Search { }
namespace GeneXus.Storage { }
namespace GeneXus.Web.Security { }
namespace GeneXus.Application
{
	public interface IGxContext
	{
		SqliteConnection Connection { get ; }
	}

	public class GxContext : IGxContext
	{
		public SqliteConnection Connection { get ; }

		public GxContext( string file )
		{
			Connection = new SqliteConnection( "Data Source=" + file ) ;
			Connection.Open( ) ;
		}
	}
}
namespace GeneXus.Http
{
	public class GXHttpHandler
	{
		protected IGxContext context ;
		protected msglist GX_msglist = new msglist( ) ;
	}
}
namespace GeneXus.Procedure
{
	public class GXProcedure
	{
		protected IGxContext context ;
	}
}
namespace GeneXus.Utils
{
	public interface IGxSilentTrn
	{
		void LoadKey( Object[] obj ) ;
		bool Insert( ) ;
		string GetMode( ) ;
		short Errors( ) ;
		msglist GetMessages( ) ;
	}

	public class msglist : List<msglist.Item>
	{
		public class Item
		{
			public string Id ;
			public string Description ;
		}

		public void addItem( string Description, string Id )
		{
			Add( new Item {Id = Id, Description = Description} ) ;
		}
	}

	public class StringUtil
	{
		public static int StrCmp( string a, string b )
		{
			return string.CompareOrdinal( a?.TrimEnd( ' ' ), b?.TrimEnd( ' ' ) ) ;
		}
	}
}
