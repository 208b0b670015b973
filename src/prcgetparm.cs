/*
 * Looks a parameter up by name in Parametros through the Default data store and returns its value,
 * or "" when no row matches.
 */
using System;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
namespace GeneXus.Programs {
	/// <summary>
	/// The value of a named parameter from the Parametros table; "" when the name is not there.
	/// </summary>
	public class prcgetparm : GXProcedure {
		public prcgetparm( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( string aP0_ParametroNombre ,
							 out string aP1_ParametroValor )
		{
			P00C2_A501ParametroValor = new string[] {""} ;
			pr_default = new DataStoreProvider(context, new prcgetparm__default(),
				new Object[][] {
					new Object[] {
					P00C2_A501ParametroValor
					}
				}
			);
			pr_default.execute(0, new Object[] {aP0_ParametroNombre});
			// The status is read before close, which resets it to 101. A matching row whose value
			// is null also yields "", because the provider stores "" for a null string.
			aP1_ParametroValor = ((pr_default.getStatus(0) != 101) ? P00C2_A501ParametroValor[0] : "");
			pr_default.close(0);
		}

		private IDataStoreProvider pr_default ;
		private string[] P00C2_A501ParametroValor ;
	}

	public class prcgetparm__default : DataStoreHelperBase
	{
		public override string[] getCursors( )
		{
			return new string[] {
				"SELECT ParametroValor FROM Parametros WHERE ParametroNombre = $1"
			};
		}
	}

}
