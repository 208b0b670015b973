using System;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
namespace GeneXus.Programs {
	/// <summary>
	/// Inserts the signed content of one header into XMLFirmadoSinSobre, or replaces the one there,
	/// on the caller's context so that it is committed with the rest.
	/// </summary>
	public class setxmlfirmadosinsobre : GXProcedure {
		public setxmlfirmadosinsobre( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( long aP0_empresaId ,
							 DateTime aP1_FEFechaAlta ,
							 long aP2_FECabId ,
							 string aP3_XMLFirmado )
		{
			pr_default = new DataStoreProvider(context, new setxmlfirmadosinsobre__default(),
				new Object[][] {
					new Object[] {
					}
				}
			);
			pr_default.execute(0, new Object[] {aP0_empresaId, aP1_FEFechaAlta, aP2_FECabId, aP3_XMLFirmado});
			pr_default.close(0);
		}

		private IDataStoreProvider pr_default ;
	}

	public class setxmlfirmadosinsobre__default : DataStoreHelperBase
	{
		public override string[] getCursors( )
		{
			return new string[] {
				"INSERT INTO XMLFirmadoSinSobre (EmpresaId, FEFechaAlta, FECabId, FEXMLFirmadoSinSobre) VALUES ($1, $2, $3, $4) ON CONFLICT (EmpresaId, FEFechaAlta, FECabId) DO UPDATE SET FEXMLFirmadoSinSobre = excluded.FEXMLFirmadoSinSobre"
			};
		}
	}

}
