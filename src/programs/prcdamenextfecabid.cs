/*
 * Returns the next invoice header number for a company and issue date. Cursor P000A2 fetches the
 * highest FECabId stored for that pair, and executePrivate returns it plus one, or 1 when no row
 * exists.
 */
using System;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
namespace GeneXus.Programs {
	public class prcdamenextfecabid : GXProcedure
	{
		public prcdamenextfecabid( IGxContext context )
		{
			this.context = context;
			pr_default = new DataStoreProvider(context, new GeneXus.Programs.prcdamenextfecabid__default(), this);
		}

		public void execute( short aP0_EmpresaId ,
		                     DateTime aP1_FEFechaAlta ,
		                     bool aP2_FEFacturaEsExterna ,
		                     out int aP3_FECabId )
		{
			this.AV8EmpresaId = aP0_EmpresaId;
			this.AV9FEFechaAlta = aP1_FEFechaAlta;
			executePrivate();
			aP3_FECabId = this.AV11FECabId;
		}

		void executePrivate( )
		{
			// Default used when the cursor reports status 101, meaning no row matched.
			AV11FECabId = 1;
			/* Using cursor P000A2 */
			pr_default.execute(0, new Object[] {AV8EmpresaId, AV9FEFechaAlta});
			if ( (pr_default.getStatus(0) != 101) )
			{
				// Only element 0 is read, because the provider fills just the first row.
				A3FECabId = P000A2_A3FECabId[0];
				AV11FECabId = A3FECabId+1;
			}
			// Releases the reader.
			pr_default.close(0);
		}

		private short AV8EmpresaId ;
		private DateTime AV9FEFechaAlta ;
		private int AV11FECabId ;
		private int A3FECabId ;
		/// <summary>
		/// The name must stay as it is: the provider matches P000A2_A3FECabId to cursor P000A2,
		/// kind A and column FECabId, and writes that column into element 0.
		/// </summary>
		private int[] P000A2_A3FECabId ;
		private IDataStoreProvider pr_default ;
	}

	public class prcdamenextfecabid__default : IDataStoreHelper
	{
		public CursorDef getCursor( int cursor )
		{
			// With EmpresaId and FEFechaAlta fixed by the WHERE, ordering FECabId descending with
			// LIMIT 1 yields the maximum; for stored ids 1 and 2 it returns 2, so the procedure
			// gives 3.
			return new CursorDef("P000A2", "SELECT FECabId FROM FacturaElectronica WHERE EmpresaId = ? and FEFechaAlta = ? ORDER BY EmpresaId DESC, FEFechaAlta DESC, FECabId DESC LIMIT 1") ;
		}
	}
}
