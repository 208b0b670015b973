/*
 * Reads one FEFactura header by company, alta date and header id, and turns its type, serie,
 * number and signing time into a new CFE document. The delegate given to the constructor picks
 * which of the root's type elements to fill. Because that choice goes through a gxTpr_ accessor,
 * only the chosen element is created and later serialized. The seven subclasses differ only in
 * that delegate. The version and CAEData values are not set here.
 */
using System;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs {
	/// <summary>
	/// The seven builders: each returns a new document for one stored header whose own element
	/// (eTck, eFact, ...) carries the header's numbering and signing time.
	/// </summary>
	public class facturabdaxml_old : GXProcedure {
		public facturabdaxml_old( IGxContext context ,
								  Func<Sdtcfe_dgi_gub_uyCFEDefType, Sdtcfe_dgi_gub_uyCFEDefType_CFE> aP0_Elemento )
		{
			this.context = context;
			IsMain = false;
			AV10Elemento = aP0_Elemento;
		}

		public void execute( long aP0_empresaId ,
							 DateTime aP1_FEFechaAlta ,
							 long aP2_FECabId ,
							 out Sdtcfe_dgi_gub_uyCFEDefType aP3_cfe_dgi_gub_uyCFEDefType )
		{
			// The document is returned even when no header matches; it then holds none of the type
			// elements.
			aP3_cfe_dgi_gub_uyCFEDefType = new Sdtcfe_dgi_gub_uyCFEDefType(context);
			// Each one-element buffer receives the matching SELECT column of the first row, in
			// column order.
			P00D2_A4FEIDDocTipoCFE = new short[1] ;
			P00D2_A5FEIDDocSerie = new string[] {""} ;
			P00D2_A6FEIDDocNro = new int[1] ;
			P00D2_A102FECabTmstFirma = new DateTime[1] ;
			pr_default = new DataStoreProvider(context, new facturabdaxml_old__default(),
				new Object[][] {
					new Object[] {
					P00D2_A4FEIDDocTipoCFE, P00D2_A5FEIDDocSerie, P00D2_A6FEIDDocNro, P00D2_A102FECabTmstFirma
					}
				}
			);
			pr_default.execute(0, new Object[] {aP0_empresaId, aP1_FEFechaAlta, aP2_FECabId});
			// 101 means no row. The buffers are read only otherwise, since in that case they keep
			// their defaults.
			if ( pr_default.getStatus(0) != 101 )
			{
				AV9CFE = AV10Elemento(aP3_cfe_dgi_gub_uyCFEDefType);
				AV9CFE.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Tipocfe = P00D2_A4FEIDDocTipoCFE[0];
				// Stored series may carry padding: a stored 'A ' becomes 'A'.
				AV9CFE.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Serie = StringUtil.Trim( P00D2_A5FEIDDocSerie[0]);
				AV9CFE.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Nro = P00D2_A6FEIDDocNro[0];
				// Formatted with the local offset by the same procedure that writes the
				// signature's signingTime, so both strings agree for one value.
				new prcfechahoraastring_old(context ).execute( P00D2_A102FECabTmstFirma[0], out  AV9CFE.gxTpr_Tmstfirma) ;
			}
			pr_default.close(0);
		}

		private IDataStoreProvider pr_default ;
		private short[] P00D2_A4FEIDDocTipoCFE ;
		private string[] P00D2_A5FEIDDocSerie ;
		private int[] P00D2_A6FEIDDocNro ;
		private DateTime[] P00D2_A102FECabTmstFirma ;
		private Sdtcfe_dgi_gub_uyCFEDefType_CFE AV9CFE ;
		private Func<Sdtcfe_dgi_gub_uyCFEDefType, Sdtcfe_dgi_gub_uyCFEDefType_CFE> AV10Elemento ;
	}

	public class facturabdaxml_old__default : DataStoreHelperBase
	{
		public override string[] getCursors( )
		{
			// Parameters $1 to $3 come from the execute array in that order.
			return new string[] {
				"SELECT FEIDDocTipoCFE, FEIDDocSerie, FEIDDocNro, FECabTmstFirma FROM FEFactura WHERE EmpresaId = $1 and FEFechaAlta = $2 and FECabId = $3"
			};
		}
	}

	public class facturabdaetckxml_old : facturabdaxml_old {
		public facturabdaetckxml_old( IGxContext context ) : base(context, cfe => cfe.gxTpr_Etck) { }
	}

	public class facturabdaefactxml_old : facturabdaxml_old {
		public facturabdaefactxml_old( IGxContext context ) : base(context, cfe => cfe.gxTpr_Efact) { }
	}

	public class facturabdaefact_expxml_old : facturabdaxml_old {
		public facturabdaefact_expxml_old( IGxContext context ) : base(context, cfe => cfe.gxTpr_Efact_exp) { }
	}

	public class facturabdaeremxml_old : facturabdaxml_old {
		public facturabdaeremxml_old( IGxContext context ) : base(context, cfe => cfe.gxTpr_Erem) { }
	}

	public class facturabdaerem_expxml_old : facturabdaxml_old {
		public facturabdaerem_expxml_old( IGxContext context ) : base(context, cfe => cfe.gxTpr_Erem_exp) { }
	}

	public class facturabdaeresgxml_old : facturabdaxml_old {
		public facturabdaeresgxml_old( IGxContext context ) : base(context, cfe => cfe.gxTpr_Eresg) { }
	}

	public class facturabdaeboletaxml_old : facturabdaxml_old {
		public facturabdaeboletaxml_old( IGxContext context ) : base(context, cfe => cfe.gxTpr_Eboleta) { }
	}

}
