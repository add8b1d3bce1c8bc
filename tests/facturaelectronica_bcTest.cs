/*
 * Tests facturaelectronica_bc against a new SQLite file for each test, because xUnit builds a new
 * class instance per test and the constructor loads the schema into it. Tests add rows through Sql
 * or Insert, load keys through Load, then check the component's mode, errors and messages, its
 * private attributes through Att, and the table through Keys.
 */
using System;
using System.IO;
using System.Reflection;
using GeneXus.Application;
using GeneXus.Programs;
using Mono.Data.Sqlite;
using Xunit;

public class facturaelectronica_bcTest
{
	/// <summary>
	/// GetTempFileName creates an empty file, which SQLite opens as an empty database.
	/// </summary>
	readonly GxContext context = new GxContext( Path.GetTempFileName( ) ) ;
	readonly DateTime alta = new DateTime( 2026, 3, 1 ) ;

	public facturaelectronica_bcTest( )
	{
		Sql( File.ReadAllText( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "facturaelectronica.sql" ) ) ) ;
	}

	Object Sql( string sql )
	{
		return new SqliteCommand( sql, context.Connection ).ExecuteScalar( ) ;
	}

	Object Keys( )
	{
		// The ordered subquery makes group_concat list keys in key order, giving one comparable
		// string such as "1 2026-03-01 1, 1 2026-03-01 2".
		return Sql( "SELECT group_concat(EmpresaId || ' ' || FEFechaAlta || ' ' || FECabId, ', ') FROM (SELECT * FROM FacturaElectronica ORDER BY EmpresaId, FEFechaAlta, FECabId)" ) ;
	}

	static Object Att( facturaelectronica_bc bc, string name )
	{
		// GetField returns null for a name the component does not declare, so a misspelled name
		// fails with NullReferenceException.
		return typeof( facturaelectronica_bc ).GetField( name, BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( bc ) ;
	}

	facturaelectronica_bc Load( short empresa, DateTime fecha, int id )
	{
		facturaelectronica_bc bc = new facturaelectronica_bc( context ) ;
		// Boxed as short, DateTime and int, the same key types the example program passes.
		bc.LoadKey( new Object[] {empresa, fecha, id} ) ;
		return bc ;
	}

	void Insert( short empresa, DateTime fecha, int id )
	{
		Assert.True( Load( empresa, fecha, id ).Insert( ) ) ;
	}

	[Fact]
	public void LoadKeyLoadsTheRowWithItsNullFlags( )
	{
		// FEEMIRUCEmisor is left out so it stays NULL, and the boolean column is stored as 1.
		Sql( "INSERT INTO FacturaElectronica (EmpresaId, FEFechaAlta, FECabId, FEEMIRznSoc, FETOTMntTotal, FEFacturaEsExterna, FECabTmstFirma) VALUES (1, '2026-03-01', 7, 'ACME', 1220.5, 1, '2026-03-01 10:30:00')" ) ;
		facturaelectronica_bc bc = Load( 1, alta, 7 ) ;
		Assert.Equal( "UPD", bc.GetMode( ) ) ;
		Assert.Equal( 0, bc.Errors( ) ) ;
		Assert.Equal( "ACME", Att( bc, "A15FEEMIRznSoc" ) ) ;
		Assert.Equal( 1220.5m, Att( bc, "A48FETOTMntTotal" ) ) ;
		Assert.Equal( true, Att( bc, "A310FEFacturaEsExterna" ) ) ;
		Assert.Equal( new DateTime( 2026, 3, 1, 10, 30, 0 ), Att( bc, "A102FECabTmstFirma" ) ) ;
		// The n fields are null flags: false for a column that holds a value, true for
		// FEEMIRUCEmisor, which was left NULL.
		Assert.Equal( false, Att( bc, "n15FEEMIRznSoc" ) ) ;
		Assert.Equal( true, Att( bc, "n14FEEMIRUCEmisor" ) ) ;
		// The Z field is expected to hold the same value as the loaded A field.
		Assert.Equal( "ACME", Att( bc, "Z15FEEMIRznSoc" ) ) ;
	}

	[Fact]
	public void LoadKeyOfAMissingKeyReportsPrimaryKeyNotFound( )
	{
		// No row has key 99, so the load is expected to switch to insert mode and report one
		// error.
		facturaelectronica_bc bc = Load( 1, alta, 99 ) ;
		Assert.Equal( "INS", bc.GetMode( ) ) ;
		Assert.Equal( 1, bc.Errors( ) ) ;
		Assert.Equal( "PrimaryKeyNotFound", Assert.Single( bc.GetMessages( ) ).Id ) ;
	}

	[Fact]
	public void InsertNumbersEachCompanyAndDateAndKeepsAGivenFECabId( )
	{
		// FECabId 0 asks for a number: the first two inserts for company 1 on this date get 1 and
		// 2, and the next day starts again at 1, while company 2's explicit 50 is kept.
		Insert( 1, alta, 0 ) ;
		Insert( 1, alta, 0 ) ;
		Insert( 1, alta.AddDays( 1 ), 0 ) ;
		Insert( 2, alta, 50 ) ;
		Assert.Equal( "1 2026-03-01 1, 1 2026-03-01 2, 1 2026-03-02 1, 2 2026-03-01 50", Keys( ) ) ;
	}

	[Fact]
	public void InsertOfAnExistingInvoiceFailsWithDuplicatePrimaryKey( )
	{
		Insert( 1, alta, 0 ) ;
		// Key 1 already exists, so Insert must fail and leave the table with that single row.
		facturaelectronica_bc bc = Load( 1, alta, 1 ) ;
		Assert.False( bc.Insert( ) ) ;
		Assert.Equal( 1, bc.Errors( ) ) ;
		Assert.Equal( "DuplicatePrimaryKey", Assert.Single( bc.GetMessages( ) ).Id ) ;
		Assert.Equal( "1 2026-03-01 1", Keys( ) ) ;
	}

	[Fact]
	public void InsertWritesTheAttributesThatLoadBack( )
	{
		Sql( "INSERT INTO FacturaElectronica (EmpresaId, FEFechaAlta, FECabId, FEEMIRznSoc, FETOTMntTotal, FEFacturaEsExterna) VALUES (1, '2026-03-01', 1, 'ACME', 1220.5, 1)" ) ;
		facturaelectronica_bc bc = Load( 1, alta, 1 ) ;
		// Loading row 1 first and then key 0 keeps that row's attributes, so the insert gets
		// number 2 and writes those values, which the reload of key 2 confirms.
		bc.LoadKey( new Object[] {(short)1, alta, 0} ) ;
		Assert.True( bc.Insert( ) ) ;
		bc = Load( 1, alta, 2 ) ;
		Assert.Equal( "UPD", bc.GetMode( ) ) ;
		Assert.Equal( "ACME", Att( bc, "A15FEEMIRznSoc" ) ) ;
		Assert.Equal( 1220.5m, Att( bc, "A48FETOTMntTotal" ) ) ;
		Assert.Equal( true, Att( bc, "A310FEFacturaEsExterna" ) ) ;
	}
}
