/*
 * Opens the SQLite invoice database named by the first argument, or a default file, and runs the
 * schema script only when that file did not exist yet. It then inserts three invoices through
 * facturaelectronica_bc with FECabId 0, prints every stored key in order, and loads two keys to
 * print the component's mode and first message.
 */
using System;
using System.IO;
using GeneXus.Application;
using GeneXus.Programs;
using Mono.Data.Sqlite;

class Program
{
	static void Main( string[] args )
	{
		string file = args.Length > 0 ? args[0] : "facturaelectronica.db" ;
		// Checked before the context opens the connection, because opening SQLite on a missing
		// file creates it and the check would then always be false.
		bool isNew = ! File.Exists( file ) ;
		GxContext context = new GxContext( file ) ;
		if ( isNew )
		{
			new SqliteCommand( File.ReadAllText( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "facturaelectronica.sql" ) ), context.Connection ).ExecuteNonQuery( ) ;
		}
		DateTime alta = new DateTime( 2026, 12, 11 ) ;
		facturaelectronica_bc bc = new facturaelectronica_bc( context ) ;
		// The same date appears twice so both inserts share company and date; the test using this
		// pattern expects the keys to come out as 1 and 2 for that date and 1 again for the next
		// day.
		foreach ( DateTime fecha in new DateTime[] {alta, alta, alta.AddDays( 1 )} )
		{
			bc.LoadKey( new Object[] {(short)1, fecha, 0} ) ;
			Console.WriteLine( "Insert: " + bc.Insert( ) ) ;
		}
		// The columns are concatenated in SQL so each row is read as one string at ordinal 0.
		SqliteDataReader reader = new SqliteCommand( "SELECT EmpresaId || ' ' || FEFechaAlta || ' ' || FECabId FROM FacturaElectronica ORDER BY EmpresaId, FEFechaAlta, FECabId", context.Connection ).ExecuteReader( ) ;
		while ( reader.Read( ) )
		{
			Console.WriteLine( "Invoice: " + reader.GetString( 0 ) ) ;
		}
		bc.LoadKey( new Object[] {(short)1, alta, 2} ) ;
		Console.WriteLine( "LoadKey 1 2026-12-11 2: " + bc.GetMode( ) ) ;
		bc.LoadKey( new Object[] {(short)1, alta, 0} ) ;
		// Indexing [0] throws if GetMessages is empty, so this line relies on loading key 0
		// leaving at least one message.
		Console.WriteLine( "LoadKey 1 2026-12-11 0: " + bc.GetMode( ) + " " + bc.GetMessages( )[0].Id ) ;
	}
}
