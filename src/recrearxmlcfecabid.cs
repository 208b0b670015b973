/*
 * Reads one FEFactura row selected by company id, date and id, rebuilds its CFE structure with a
 * builder procedure chosen by the row's type code, and copies the row's identity, signing
 * timestamp and CAE fields into it. It then serializes the structure to XML, signs it with
 * recrearfirmarxml and stores the first six hash characters and the signed XML back. Every entry
 * point (Main, execute, executeSubmit) sets the three key fields, calls initialize and then
 * executePrivate, which ends in cleanup. Parameters, the current row's columns and the cursor
 * buffers all live in instance fields, so each instance serves one run.
 */
using System;
using System.Globalization;
using System.Threading;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs {
	/// <summary>
	/// Procedure whose work is done by executePrivate; recrearxmlcfecabid__default supplies the SQL
	/// for cursor 0 (the locked select) and cursor 1 (the update).
	/// </summary>
	public class recrearxmlcfecabid : GXProcedure {
		public recrearxmlcfecabid() {
			// The parameterless constructor owns its context: it loads the data stores itself and
			// sets IsMain so that cleanup also closes the connections.
			context = new GxContext( );
			DataStoreUtil.LoadDataStores( context);
			dsCouldAPP = context.GetDataStore("CouldAPP");
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
			context.SetDefaultTheme("Classic");
		}

		/// <summary>
		/// Shares the caller's context, so the caller's connections stay open and any commit in
		/// cleanup applies to that shared context.
		/// </summary>
		public recrearxmlcfecabid( IGxContext context )
		{
			this.context = context;
			IsMain = false;
			dsCouldAPP = context.GetDataStore("CouldAPP");
			dsDefault = context.GetDataStore("Default");
		}
		/// <summary>
		/// The start: recrearxmlcfecabid empresaId FEFechaAlta(yyyy-MM-dd) FECabId. Prints the
		/// messages left for the user.
		/// </summary>
		public static int Main( string[] args )
		{
			recrearxmlcfecabid objrecrearxmlcfecabid = new recrearxmlcfecabid();
			// Arguments are company id, date as yyyy-MM-dd and row id; fewer than three arguments
			// throws IndexOutOfRangeException, and a malformed number or date throws
			// FormatException before any work starts.
			objrecrearxmlcfecabid.execute( long.Parse(args[0]), DateTime.ParseExact(args[1], "yyyy-MM-dd", CultureInfo.InvariantCulture), long.Parse(args[2])) ;
			// Messages include the row id and error text that executePrivate adds when signing
			// fails.
			foreach ( string message in objrecrearxmlcfecabid.GX_msglist )
			{
				Console.WriteLine(message);
			}
			// The exit code is 0 whether or not signing failed; failures show only in the printed
			// messages.
			return 0;
		}

		public void release( )
		{
		}
		/// <summary>
		/// initialize must run before executePrivate because it creates pr_default and the cursor
		/// buffers; this method keeps that order.
		/// </summary>
		public void execute( long aP0_empresaId ,
							 DateTime aP1_FEFechaAlta ,
							 long aP2_FECabId )
		{
			this.AV31empresaId = aP0_empresaId;
			this.AV48FEFechaAlta = aP1_FEFechaAlta;
			this.AV43FECabId = aP2_FECabId;
			initialize();
			executePrivate();
		}

		/// <summary>
		/// Runs the work on a fresh instance from the thread pool and returns at once, so the
		/// caller does not wait and never sees that instance's messages.
		/// </summary>
		public void executeSubmit( long aP0_empresaId ,
								   DateTime aP1_FEFechaAlta ,
								   long aP2_FECabId )
		{
			recrearxmlcfecabid objrecrearxmlcfecabid;
			objrecrearxmlcfecabid = new recrearxmlcfecabid();
			objrecrearxmlcfecabid.AV31empresaId = aP0_empresaId;
			objrecrearxmlcfecabid.AV48FEFechaAlta = aP1_FEFechaAlta;
			objrecrearxmlcfecabid.AV43FECabId = aP2_FECabId;
			// The new instance built its own context in the parameterless constructor; this call
			// sets it up from the caller's context before initialize.
			objrecrearxmlcfecabid.context.SetSubmitInitialConfig(context);
			objrecrearxmlcfecabid.initialize();
			// The callback is this object's method, but it casts its argument and runs
			// executePrivate on the new instance.
			ThreadPool.QueueUserWorkItem( new WaitCallback(executePrivateCatch), objrecrearxmlcfecabid);
		}

		void executePrivateCatch( object stateInfo )
		{
			try
			{
				((recrearxmlcfecabid)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				// The exception is logged and then rethrown. On .NET an unhandled
				// exception on a thread-pool thread ends the process.
				GXUtil.SaveToEventLog( "Design", e);
				throw;
			}
		}

		/// <summary>
		/// Opens cursor 0 with the three key values, processes the matching row, and always reaches
		/// pr_default.close(0) and cleanup, whether the loop found a row, broke on a signing error
		/// or finished normally.
		/// </summary>
		void executePrivate( )
		{
			// The select ends in LIMIT 1 FOR UPDATE, so at most one row is read and it stays
			// locked until the commit in cleanup.
			pr_default.execute(0, new Object[] {AV31empresaId, AV48FEFechaAlta, AV43FECabId});
			// The body runs at most once: each pass ends in a break. When no row matches, nothing
			// is built, updated or reported, and cleanup still commits.
			while ( (pr_default.getStatus(0) != 101) )
			{
				// Each buffer is a one-element array the provider fills for the current row, so
				// index 0 is always the value read.
				A3FECabId = P00BI2_A3FECabId[0];
				A2FEFechaAlta = P00BI2_A2FEFechaAlta[0];
				A1EmpresaId = P00BI2_A1EmpresaId[0];
				A4FEIDDocTipoCFE = P00BI2_A4FEIDDocTipoCFE[0];
				n4FEIDDocTipoCFE = P00BI2_n4FEIDDocTipoCFE[0];
				A6FEIDDocNro = P00BI2_A6FEIDDocNro[0];
				n6FEIDDocNro = P00BI2_n6FEIDDocNro[0];
				A5FEIDDocSerie = P00BI2_A5FEIDDocSerie[0];
				n5FEIDDocSerie = P00BI2_n5FEIDDocSerie[0];
				A102FECabTmstFirma = P00BI2_A102FECabTmstFirma[0];
				n102FECabTmstFirma = P00BI2_n102FECabTmstFirma[0];
				A107FECAENA = P00BI2_A107FECAENA[0];
				n107FECAENA = P00BI2_n107FECAENA[0];
				A105FECAEDnro = P00BI2_A105FECAEDnro[0];
				n105FECAEDnro = P00BI2_n105FECAEDnro[0];
				A106FECAEHnro = P00BI2_A106FECAEHnro[0];
				n106FECAEHnro = P00BI2_n106FECAEHnro[0];
				A109FECAEFVD = P00BI2_A109FECAEFVD[0];
				n109FECAEFVD = P00BI2_n109FECAEFVD[0];
				A527FECAEEspecial = P00BI2_A527FECAEEspecial[0];
				n527FECAEEspecial = P00BI2_n527FECAEEspecial[0];
				A528FECAECausalCAEEsp = P00BI2_A528FECAECausalCAEEsp[0];
				n528FECAECausalCAEEsp = P00BI2_n528FECAECausalCAEEsp[0];
				A231FEHash = P00BI2_A231FEHash[0];
				n231FEHash = P00BI2_n231FEHash[0];
				A156FEXMLFirmadoSinSobre = P00BI2_A156FEXMLFirmadoSinSobre[0];
				n156FEXMLFirmadoSinSobre = P00BI2_n156FEXMLFirmadoSinSobre[0];
				// This copy of the type code drives both the builder choice below and the later
				// choice of which section gets the row's fields.
				AV52FEIDDocTipoCFE = A4FEIDDocTipoCFE;
				// First chain: picks the procedure that builds AV8cfe_dgi_gub_uyCFEDefType. For
				// example, code 112 lies in 111–113, so facturabdaefactxml_old builds it. A code
				// in no range calls no builder and leaves the empty structure from initialize.
				if ( ( 101 <= AV52FEIDDocTipoCFE ) && ( AV52FEIDDocTipoCFE <= 103 ) || ( 201 <= AV52FEIDDocTipoCFE ) && ( AV52FEIDDocTipoCFE <= 203 ) )
				{
					AV40eticket = true;
					new facturabdaetckxml_old(context ).execute( AV31empresaId, AV48FEFechaAlta, AV43FECabId, out  AV8cfe_dgi_gub_uyCFEDefType) ;
				}
				else if ( ( 111 <= AV52FEIDDocTipoCFE ) && ( AV52FEIDDocTipoCFE <= 113 ) || ( 211 <= AV52FEIDDocTipoCFE ) && ( AV52FEIDDocTipoCFE <= 213 ) )
				{
					AV29efactura = true;
					new facturabdaefactxml_old(context ).execute( AV31empresaId, AV48FEFechaAlta, AV43FECabId, out  AV8cfe_dgi_gub_uyCFEDefType) ;
				}
				else if ( ( 121 <= AV52FEIDDocTipoCFE ) && ( AV52FEIDDocTipoCFE <= 123 ) || ( 221 <= AV52FEIDDocTipoCFE ) && ( AV52FEIDDocTipoCFE <= 223 ) )
				{
					AV30efacturaExp = true;
					new facturabdaefact_expxml_old(context ).execute( AV31empresaId, AV48FEFechaAlta, AV43FECabId, out  AV8cfe_dgi_gub_uyCFEDefType) ;
				}
				else if ( ( AV52FEIDDocTipoCFE == 181 ) || ( AV52FEIDDocTipoCFE == 281 ) )
				{
					AV33eremito = true;
					new facturabdaeremxml_old(context ).execute( AV31empresaId, AV48FEFechaAlta, AV43FECabId, out  AV8cfe_dgi_gub_uyCFEDefType) ;
				}
				else if ( ( AV52FEIDDocTipoCFE == 124 ) || ( AV52FEIDDocTipoCFE == 224 ) )
				{
					AV34eremitoExp = true;
					new facturabdaerem_expxml_old(context ).execute( AV31empresaId, AV48FEFechaAlta, AV43FECabId, out  AV8cfe_dgi_gub_uyCFEDefType) ;
				}
				else if ( ( AV52FEIDDocTipoCFE == 182 ) || ( AV52FEIDDocTipoCFE == 282 ) )
				{
					AV35eresguardo = true;
					new facturabdaeresgxml_old(context ).execute( AV31empresaId, AV48FEFechaAlta, AV43FECabId, out  AV8cfe_dgi_gub_uyCFEDefType) ;
				}
				else if ( ( 151 <= AV52FEIDDocTipoCFE ) && ( AV52FEIDDocTipoCFE <= 153 ) || ( 251 <= AV52FEIDDocTipoCFE ) && ( AV52FEIDDocTipoCFE <= 253 ) )
				{
					AV28eboleta = true;
					new facturabdaeboletaxml_old(context ).execute( AV31empresaId, AV48FEFechaAlta, AV43FECabId, out  AV8cfe_dgi_gub_uyCFEDefType) ;
				}
				else if ( ( 131 <= AV52FEIDDocTipoCFE ) && ( AV52FEIDDocTipoCFE <= 133 ) || ( 231 <= AV52FEIDDocTipoCFE ) && ( AV52FEIDDocTipoCFE <= 233 ) )
				{
					// Codes 131–133 and 231–233 use the same builder as the first branch,
					// facturabdaetckxml_old.
					AV29efactura = true;
					new facturabdaetckxml_old(context ).execute( AV31empresaId, AV48FEFechaAlta, AV43FECabId, out  AV8cfe_dgi_gub_uyCFEDefType) ;
				}
				else if ( ( 141 <= AV52FEIDDocTipoCFE ) && ( AV52FEIDDocTipoCFE <= 143 ) || ( 241 <= AV52FEIDDocTipoCFE ) && ( AV52FEIDDocTipoCFE <= 243 ) )
				{
					// Codes 141–143 and 241–243 use the same builder as 111–113,
					// facturabdaefactxml_old.
					AV29efactura = true;
					new facturabdaefactxml_old(context ).execute( AV31empresaId, AV48FEFechaAlta, AV43FECabId, out  AV8cfe_dgi_gub_uyCFEDefType) ;
				}
				// Runs after the builder, so the CFEVer parameter's value is the version that gets
				// serialized.
				new prcgetparm(context ).execute( "CFEVer", out  GXt_char1) ;
				AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Version = GXt_char1;
				// Second chain: writes the row's number, series, type, signing time and CAE data
				// into the section matching the code family. For code 112 that is the Efact
				// branch, which matches the Efact-type builder picked above.
				if ( ( AV52FEIDDocTipoCFE == 101 ) || ( AV52FEIDDocTipoCFE == 102 ) || ( AV52FEIDDocTipoCFE == 103 ) || ( AV52FEIDDocTipoCFE == 201 ) || ( AV52FEIDDocTipoCFE == 202 ) || ( AV52FEIDDocTipoCFE == 203 ) || ( AV52FEIDDocTipoCFE == 131 ) || ( AV52FEIDDocTipoCFE == 132 ) || ( AV52FEIDDocTipoCFE == 133 ) || ( AV52FEIDDocTipoCFE == 231 ) || ( AV52FEIDDocTipoCFE == 232 ) || ( AV52FEIDDocTipoCFE == 233 ) )
				{
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Etck.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Nro = A6FEIDDocNro;
					// The series is trimmed, so padding from the column does not reach the XML.
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Etck.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Serie = StringUtil.Trim( A5FEIDDocSerie);
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Etck.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Tipocfe = A4FEIDDocTipoCFE;
					// GXt_char1 is a shared scratch output, so each result is read straight after
					// its call, before the next call overwrites it.
					new prcfechahoraastring_old(context ).execute( A102FECabTmstFirma, out  GXt_char1) ;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Etck.gxTpr_Tmstfirma = StringUtil.Trim( GXt_char1);
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Etck.gxTpr_Caedata.gxTpr_Cae_id = A107FECAENA;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Etck.gxTpr_Caedata.gxTpr_Dnro = A105FECAEDnro;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Etck.gxTpr_Caedata.gxTpr_Hnro = A106FECAEHnro;
					// ResetTime drops the time part, so only the date of A109FECAEFVD is
					// formatted.
					new prcfechaastring(context ).execute( DateTimeUtil.ResetTime( A109FECAEFVD), out  GXt_char1) ;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Etck.gxTpr_Caedata.gxTpr_Fecvenc = StringUtil.Trim( GXt_char1);
					// A zero value skips the assignment, leaving whatever the builder put in this
					// field; the same holds for the causal code below.
					if ( ( A527FECAEEspecial != 0 ) )
					{
						AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Etck.gxTpr_Caedata.gxTpr_Caeespecial = A527FECAEEspecial;
					}
					if ( ( A528FECAECausalCAEEsp != 0 ) )
					{
						AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Etck.gxTpr_Caedata.gxTpr_Causalcaeesp = A528FECAECausalCAEEsp;
					}
				}
				else if ( ( AV52FEIDDocTipoCFE == 111 ) || ( AV52FEIDDocTipoCFE == 112 ) || ( AV52FEIDDocTipoCFE == 113 ) || ( AV52FEIDDocTipoCFE == 211 ) || ( AV52FEIDDocTipoCFE == 212 ) || ( AV52FEIDDocTipoCFE == 213 ) || ( AV52FEIDDocTipoCFE == 141 ) || ( AV52FEIDDocTipoCFE == 142 ) || ( AV52FEIDDocTipoCFE == 143 ) || ( AV52FEIDDocTipoCFE == 241 ) || ( AV52FEIDDocTipoCFE == 242 ) || ( AV52FEIDDocTipoCFE == 243 ) )
				{
					// Same field copy as the Etck branch, into the Efact section.
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Nro = A6FEIDDocNro;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Serie = StringUtil.Trim( A5FEIDDocSerie);
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Tipocfe = A4FEIDDocTipoCFE;
					new prcfechahoraastring_old(context ).execute( A102FECabTmstFirma, out  GXt_char1) ;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact.gxTpr_Tmstfirma = StringUtil.Trim( GXt_char1);
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact.gxTpr_Caedata.gxTpr_Cae_id = A107FECAENA;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact.gxTpr_Caedata.gxTpr_Dnro = A105FECAEDnro;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact.gxTpr_Caedata.gxTpr_Hnro = A106FECAEHnro;
					new prcfechaastring(context ).execute( DateTimeUtil.ResetTime( A109FECAEFVD), out  GXt_char1) ;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact.gxTpr_Caedata.gxTpr_Fecvenc = StringUtil.Trim( GXt_char1);
					if ( ( A527FECAEEspecial != 0 ) )
					{
						AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact.gxTpr_Caedata.gxTpr_Caeespecial = A527FECAEEspecial;
					}
					if ( ( A528FECAECausalCAEEsp != 0 ) )
					{
						AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact.gxTpr_Caedata.gxTpr_Causalcaeesp = A528FECAECausalCAEEsp;
					}
				}
				else if ( ( AV52FEIDDocTipoCFE == 181 ) || ( AV52FEIDDocTipoCFE == 281 ) )
				{
					// Codes 181 and 281 fill the Erem section.
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Nro = A6FEIDDocNro;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Serie = StringUtil.Trim( A5FEIDDocSerie);
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Tipocfe = A4FEIDDocTipoCFE;
					new prcfechahoraastring_old(context ).execute( A102FECabTmstFirma, out  GXt_char1) ;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem.gxTpr_Tmstfirma = StringUtil.Trim( GXt_char1);
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem.gxTpr_Caedata.gxTpr_Cae_id = A107FECAENA;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem.gxTpr_Caedata.gxTpr_Dnro = A105FECAEDnro;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem.gxTpr_Caedata.gxTpr_Hnro = A106FECAEHnro;
					new prcfechaastring(context ).execute( DateTimeUtil.ResetTime( A109FECAEFVD), out  GXt_char1) ;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem.gxTpr_Caedata.gxTpr_Fecvenc = StringUtil.Trim( GXt_char1);
					if ( ( A527FECAEEspecial != 0 ) )
					{
						AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem.gxTpr_Caedata.gxTpr_Caeespecial = A527FECAEEspecial;
					}
					if ( ( A528FECAECausalCAEEsp != 0 ) )
					{
						AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem.gxTpr_Caedata.gxTpr_Causalcaeesp = A528FECAECausalCAEEsp;
					}
				}
				else if ( ( AV52FEIDDocTipoCFE == 182 ) || ( AV52FEIDDocTipoCFE == 282 ) )
				{
					// Codes 182 and 282 fill the Eresg section.
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eresg.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Nro = A6FEIDDocNro;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eresg.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Serie = StringUtil.Trim( A5FEIDDocSerie);
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eresg.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Tipocfe = A4FEIDDocTipoCFE;
					new prcfechahoraastring_old(context ).execute( A102FECabTmstFirma, out  GXt_char1) ;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eresg.gxTpr_Tmstfirma = StringUtil.Trim( GXt_char1);
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eresg.gxTpr_Caedata.gxTpr_Cae_id = A107FECAENA;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eresg.gxTpr_Caedata.gxTpr_Dnro = A105FECAEDnro;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eresg.gxTpr_Caedata.gxTpr_Hnro = A106FECAEHnro;
					new prcfechaastring(context ).execute( DateTimeUtil.ResetTime( A109FECAEFVD), out  GXt_char1) ;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eresg.gxTpr_Caedata.gxTpr_Fecvenc = StringUtil.Trim( GXt_char1);
					if ( ( A527FECAEEspecial != 0 ) )
					{
						AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eresg.gxTpr_Caedata.gxTpr_Caeespecial = A527FECAEEspecial;
					}
					if ( ( A528FECAECausalCAEEsp != 0 ) )
					{
						AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eresg.gxTpr_Caedata.gxTpr_Causalcaeesp = A528FECAECausalCAEEsp;
					}
				}
				else if ( ( AV52FEIDDocTipoCFE == 121 ) || ( AV52FEIDDocTipoCFE == 122 ) || ( AV52FEIDDocTipoCFE == 123 ) || ( AV52FEIDDocTipoCFE == 221 ) || ( AV52FEIDDocTipoCFE == 222 ) || ( AV52FEIDDocTipoCFE == 223 ) )
				{
					// Codes 121–123 and 221–223 fill the Efact_exp section.
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact_exp.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Nro = A6FEIDDocNro;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact_exp.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Serie = StringUtil.Trim( A5FEIDDocSerie);
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact_exp.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Tipocfe = A4FEIDDocTipoCFE;
					new prcfechahoraastring_old(context ).execute( A102FECabTmstFirma, out  GXt_char1) ;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact_exp.gxTpr_Tmstfirma = StringUtil.Trim( GXt_char1);
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact_exp.gxTpr_Caedata.gxTpr_Cae_id = A107FECAENA;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact_exp.gxTpr_Caedata.gxTpr_Dnro = A105FECAEDnro;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact_exp.gxTpr_Caedata.gxTpr_Hnro = A106FECAEHnro;
					new prcfechaastring(context ).execute( DateTimeUtil.ResetTime( A109FECAEFVD), out  GXt_char1) ;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact_exp.gxTpr_Caedata.gxTpr_Fecvenc = StringUtil.Trim( GXt_char1);
					if ( ( A527FECAEEspecial != 0 ) )
					{
						AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact_exp.gxTpr_Caedata.gxTpr_Caeespecial = A527FECAEEspecial;
					}
					if ( ( A528FECAECausalCAEEsp != 0 ) )
					{
						AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Efact_exp.gxTpr_Caedata.gxTpr_Causalcaeesp = A528FECAECausalCAEEsp;
					}
				}
				else if ( ( AV52FEIDDocTipoCFE == 124 ) || ( AV52FEIDDocTipoCFE == 224 ) )
				{
					// Codes 124 and 224 fill the Erem_exp section.
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem_exp.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Nro = A6FEIDDocNro;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem_exp.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Serie = StringUtil.Trim( A5FEIDDocSerie);
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem_exp.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Tipocfe = A4FEIDDocTipoCFE;
					new prcfechahoraastring_old(context ).execute( A102FECabTmstFirma, out  GXt_char1) ;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem_exp.gxTpr_Tmstfirma = StringUtil.Trim( GXt_char1);
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem_exp.gxTpr_Caedata.gxTpr_Cae_id = A107FECAENA;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem_exp.gxTpr_Caedata.gxTpr_Dnro = A105FECAEDnro;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem_exp.gxTpr_Caedata.gxTpr_Hnro = A106FECAEHnro;
					new prcfechaastring(context ).execute( DateTimeUtil.ResetTime( A109FECAEFVD), out  GXt_char1) ;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem_exp.gxTpr_Caedata.gxTpr_Fecvenc = StringUtil.Trim( GXt_char1);
					if ( ( A527FECAEEspecial != 0 ) )
					{
						AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem_exp.gxTpr_Caedata.gxTpr_Caeespecial = A527FECAEEspecial;
					}
					if ( ( A528FECAECausalCAEEsp != 0 ) )
					{
						AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Erem_exp.gxTpr_Caedata.gxTpr_Causalcaeesp = A528FECAECausalCAEEsp;
					}
				}
				else if ( ( AV52FEIDDocTipoCFE == 151 ) || ( AV52FEIDDocTipoCFE == 152 ) || ( AV52FEIDDocTipoCFE == 153 ) || ( AV52FEIDDocTipoCFE == 251 ) || ( AV52FEIDDocTipoCFE == 252 ) || ( AV52FEIDDocTipoCFE == 253 ) )
				{
					// Codes 151–153 and 251–253 fill the Eboleta section. A code outside every
					// list here fills no section, but the structure is still serialized and
					// signed.
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eboleta.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Nro = A6FEIDDocNro;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eboleta.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Serie = StringUtil.Trim( A5FEIDDocSerie);
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eboleta.gxTpr_Encabezado.gxTpr_Iddoc.gxTpr_Tipocfe = A4FEIDDocTipoCFE;
					new prcfechahoraastring_old(context ).execute( A102FECabTmstFirma, out  GXt_char1) ;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eboleta.gxTpr_Tmstfirma = StringUtil.Trim( GXt_char1);
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eboleta.gxTpr_Caedata.gxTpr_Cae_id = A107FECAENA;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eboleta.gxTpr_Caedata.gxTpr_Dnro = A105FECAEDnro;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eboleta.gxTpr_Caedata.gxTpr_Hnro = A106FECAEHnro;
					new prcfechaastring(context ).execute( DateTimeUtil.ResetTime( A109FECAEFVD), out  GXt_char1) ;
					AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eboleta.gxTpr_Caedata.gxTpr_Fecvenc = StringUtil.Trim( GXt_char1);
					if ( ( A527FECAEEspecial != 0 ) )
					{
						AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eboleta.gxTpr_Caedata.gxTpr_Caeespecial = A527FECAEEspecial;
					}
					if ( ( A528FECAECausalCAEEsp != 0 ) )
					{
						AV8cfe_dgi_gub_uyCFEDefType.gxTpr_Eboleta.gxTpr_Caedata.gxTpr_Causalcaeesp = A528FECAECausalCAEEsp;
					}
				}
				// Serializes with root element CFE in the namespace passed in the call.
				AV74Xml = AV8cfe_dgi_gub_uyCFEDefType.ToXml(false, true, "CFE", "http://cfe.dgi.gub.uy");
				// The row's stored A102FECabTmstFirma is passed to the signer, so the new
				// signature uses the recorded signing time rather than the current time.
				new recrearfirmarxml(context).execute(  AV31empresaId,  AV74Xml,  "CFE",  true,  A102FECabTmstFirma, out  AV76XMLFirmado, out  AV20CertificadoThumbPrint, out  AV47FEError, out  AV38error) ;
				// Derives a hash string from the signed XML; it is computed before the error
				// check, but on error it is never saved.
				new prcobtenerdigitoshash(context ).execute( AV76XMLFirmado, out  AV49FEHash) ;
				// StringUtil.Substring counts from position 1, so this keeps characters 1–6: a
				// 44-character hash is stored as its first six characters.
				A231FEHash = StringUtil.Substring( AV49FEHash, 1, 6);
				// The n-prefixed flag travels with its value into the update; it is cleared so the
				// new hash is written as a value.
				n231FEHash = false;
				// A signing error adds messages for the user and leaves the loop, so the stored hash
				// and signed content are kept; cleanup still runs.
				if ( AV38error )
				{
					// StringUtil.Str formats the id in a 15-character field with no decimals.
					GX_msglist.addItem("FECABID = " + StringUtil.Str( A3FECabId, 15, 0));
					GX_msglist.addItem(AV47FEError);
					if (true) break;
				}
				// This parameter decides where the signed XML is kept. Only the exact value "S"
				// routes it to setxmlfirmadosinsobre; any other value, including an empty one,
				// stores it in the row.
				new prcgetparm(context ).execute( "FIRMARDOCUMENTOSENTABLAEXTERNA", out  AV82FIRMARDOCUMENTOSENTABLAEXTERNA) ;
				if ( StringUtil.StrCmp(AV82FIRMARDOCUMENTOSENTABLAEXTERNA, "S") != 0 )
				{
					A156FEXMLFirmadoSinSobre = AV76XMLFirmado;
					n156FEXMLFirmadoSinSobre = false;
				}
				else
				{
					// In this branch A156FEXMLFirmadoSinSobre keeps the value read from the row,
					// so the update below writes that column back unchanged.
					new setxmlfirmadosinsobre(context ).execute(  A1EmpresaId,  AV48FEFechaAlta,  AV43FECabId,  AV76XMLFirmado) ;
				}
				// Seven values feed five placeholders: each n-flag precedes its value, and the
				// three key columns come from the row just read, which is the same row that cursor
				// 0 locked.
				pr_default.execute(1, new Object[] {n231FEHash, A231FEHash, n156FEXMLFirmadoSinSobre, A156FEXMLFirmadoSinSobre, A1EmpresaId, A2FEFechaAlta, A3FECabId});
				pr_default.close(1);
				// Marks FEFactura as changed so cached query results for that table are not
				// reused.
				dsDefault.SmartCacheProvider.SetUpdated("FEFactura") ;
				// Ends the loop after the first row, even though the select already limits it to
				// one.
				if (true) break;
			}
			// Closing cursor 0 does not release the row lock; the commit in cleanup does that.
			pr_default.close(0);
			cleanup();
		}

		public void cleanup( )
		{
			// Commits the update and releases the FOR UPDATE lock taken by cursor 0; on the
			// signing-error path nothing was updated, so the commit only releases the lock.
			context.CommitDataStores("recrearXMLCFECabID");
			CloseOpenCursors();
			// Only an instance that created its own context closes connections; one sharing a
			// caller's context leaves them open.
			if ( IsMain )
			{
				context.CloseConnections();
			}
			exitApplication();
		}

		protected void CloseOpenCursors( )
		{
		}

		/// <summary>
		/// Must run before executePrivate. The buffers are created first because the provider below
		/// keeps references to these same arrays and fills them on each fetch.
		/// </summary>
		public override void initialize( )
		{
			scmdbuf = "";
			P00BI2_A3FECabId = new long[1] ;
			P00BI2_A2FEFechaAlta = new DateTime[] {DateTime.MinValue} ;
			P00BI2_A1EmpresaId = new long[1] ;
			P00BI2_A4FEIDDocTipoCFE = new short[1] ;
			P00BI2_n4FEIDDocTipoCFE = new bool[] {false} ;
			P00BI2_A6FEIDDocNro = new int[1] ;
			P00BI2_n6FEIDDocNro = new bool[] {false} ;
			P00BI2_A5FEIDDocSerie = new string[] {""} ;
			P00BI2_n5FEIDDocSerie = new bool[] {false} ;
			P00BI2_A102FECabTmstFirma = new DateTime[] {DateTime.MinValue} ;
			P00BI2_n102FECabTmstFirma = new bool[] {false} ;
			P00BI2_A107FECAENA = new long[1] ;
			P00BI2_n107FECAENA = new bool[] {false} ;
			P00BI2_A105FECAEDnro = new int[1] ;
			P00BI2_n105FECAEDnro = new bool[] {false} ;
			P00BI2_A106FECAEHnro = new int[1] ;
			P00BI2_n106FECAEHnro = new bool[] {false} ;
			P00BI2_A109FECAEFVD = new DateTime[] {DateTime.MinValue} ;
			P00BI2_n109FECAEFVD = new bool[] {false} ;
			P00BI2_A527FECAEEspecial = new short[1] ;
			P00BI2_n527FECAEEspecial = new bool[] {false} ;
			P00BI2_A528FECAECausalCAEEsp = new short[1] ;
			P00BI2_n528FECAECausalCAEEsp = new bool[] {false} ;
			P00BI2_A231FEHash = new string[] {""} ;
			P00BI2_n231FEHash = new bool[] {false} ;
			P00BI2_A156FEXMLFirmadoSinSobre = new string[] {""} ;
			P00BI2_n156FEXMLFirmadoSinSobre = new bool[] {false} ;
			A2FEFechaAlta = DateTime.MinValue;
			A5FEIDDocSerie = "";
			A102FECabTmstFirma = DateTime.MinValue;
			A109FECAEFVD = DateTime.MinValue;
			A231FEHash = "";
			A156FEXMLFirmadoSinSobre = "";
			AV8cfe_dgi_gub_uyCFEDefType = new Sdtcfe_dgi_gub_uyCFEDefType(context);
			AV74Xml = "";
			AV76XMLFirmado = "";
			AV20CertificadoThumbPrint = "";
			AV47FEError = "";
			AV49FEHash = "";
			AV82FIRMARDOCUMENTOSENTABLAEXTERNA = "";
			GXt_char1 = "";
			// The buffer list's order must match the column order of the select in getCursors. The
			// second entry is empty because cursor 1 is an update that returns no rows.
			pr_default = new DataStoreProvider(context, new recrearxmlcfecabid__default(),
				new Object[][] {
					new Object[] {
					P00BI2_A3FECabId, P00BI2_A2FEFechaAlta, P00BI2_A1EmpresaId, P00BI2_A4FEIDDocTipoCFE, P00BI2_n4FEIDDocTipoCFE, P00BI2_A6FEIDDocNro, P00BI2_n6FEIDDocNro, P00BI2_A5FEIDDocSerie, P00BI2_n5FEIDDocSerie, P00BI2_A102FECabTmstFirma,
					P00BI2_n102FECabTmstFirma, P00BI2_A107FECAENA, P00BI2_n107FECAENA, P00BI2_A105FECAEDnro, P00BI2_n105FECAEDnro, P00BI2_A106FECAEHnro, P00BI2_n106FECAEHnro, P00BI2_A109FECAEFVD, P00BI2_n109FECAEFVD, P00BI2_A527FECAEEspecial,
					P00BI2_n527FECAEEspecial, P00BI2_A528FECAECausalCAEEsp, P00BI2_n528FECAECausalCAEEsp, P00BI2_A231FEHash, P00BI2_n231FEHash, P00BI2_A156FEXMLFirmadoSinSobre, P00BI2_n156FEXMLFirmadoSinSobre
					}
					, new Object[] {
					}
				}
			);
			// Clears any error code left in the context before the run.
			context.Gx_err = 0;
		}

		/// <summary>
		/// A-prefixed fields hold the current row's column values, copied from the buffers at the
		/// top of each pass.
		/// </summary>
		private short A4FEIDDocTipoCFE ;
		private short A527FECAEEspecial ;
		private short A528FECAECausalCAEEsp ;
		/// <summary>
		/// Copy of the type code, compared against the code ranges in both dispatch chains.
		/// </summary>
		private short AV52FEIDDocTipoCFE ;
		private int A6FEIDDocNro ;
		private int A105FECAEDnro ;
		private int A106FECAEHnro ;
		private long AV31empresaId ;
		private long AV43FECabId ;
		private long A3FECabId ;
		private long A1EmpresaId ;
		private long A107FECAENA ;
		private string scmdbuf ;
		/// <summary>
		/// Scratch output reused by the parameter, time-formatting and date-formatting calls.
		/// </summary>
		private string GXt_char1 ;
		private DateTime A102FECabTmstFirma ;
		private DateTime AV48FEFechaAlta ;
		private DateTime A2FEFechaAlta ;
		private DateTime A109FECAEFVD ;
		/// <summary>
		/// n-prefixed flags pair with the A-prefixed column of the same name and are read from the
		/// row alongside it.
		/// </summary>
		private bool n4FEIDDocTipoCFE ;
		private bool n6FEIDDocNro ;
		private bool n5FEIDDocSerie ;
		private bool n102FECabTmstFirma ;
		private bool n107FECAENA ;
		private bool n105FECAEDnro ;
		private bool n106FECAEHnro ;
		private bool n109FECAEFVD ;
		private bool n527FECAEEspecial ;
		private bool n528FECAECausalCAEEsp ;
		private bool n231FEHash ;
		private bool n156FEXMLFirmadoSinSobre ;
		/// <summary>
		/// Set true by the first dispatch chain to record which builder ran.
		/// </summary>
		private bool AV40eticket ;
		private bool AV29efactura ;
		private bool AV30efacturaExp ;
		private bool AV33eremito ;
		private bool AV34eremitoExp ;
		private bool AV35eresguardo ;
		private bool AV28eboleta ;
		/// <summary>
		/// Set by recrearfirmarxml; when true, messages are added and the loop ends before any
		/// update.
		/// </summary>
		private bool AV38error ;
		private string A156FEXMLFirmadoSinSobre ;
		private string AV74Xml ;
		private string AV76XMLFirmado ;
		private string A5FEIDDocSerie ;
		private string A231FEHash ;
		private string AV20CertificadoThumbPrint ;
		private string AV47FEError ;
		private string AV49FEHash ;
		private string AV82FIRMARDOCUMENTOSENTABLAEXTERNA ;
		private GeneXus.Data.IGxDataStore dsCouldAPP ;
		/// <summary>
		/// Used after the update to mark FEFactura as changed in its smart cache.
		/// </summary>
		private GeneXus.Data.IGxDataStore dsDefault ;
		private IDataStoreProvider pr_default ;
		/// <summary>
		/// One-element fetch buffers for cursor 0, filled by pr_default in the order listed in
		/// initialize.
		/// </summary>
		private long[] P00BI2_A3FECabId ;
		private DateTime[] P00BI2_A2FEFechaAlta ;
		private long[] P00BI2_A1EmpresaId ;
		private short[] P00BI2_A4FEIDDocTipoCFE ;
		private bool[] P00BI2_n4FEIDDocTipoCFE ;
		private int[] P00BI2_A6FEIDDocNro ;
		private bool[] P00BI2_n6FEIDDocNro ;
		private string[] P00BI2_A5FEIDDocSerie ;
		private bool[] P00BI2_n5FEIDDocSerie ;
		private DateTime[] P00BI2_A102FECabTmstFirma ;
		private bool[] P00BI2_n102FECabTmstFirma ;
		private long[] P00BI2_A107FECAENA ;
		private bool[] P00BI2_n107FECAENA ;
		private int[] P00BI2_A105FECAEDnro ;
		private bool[] P00BI2_n105FECAEDnro ;
		private int[] P00BI2_A106FECAEHnro ;
		private bool[] P00BI2_n106FECAEHnro ;
		private DateTime[] P00BI2_A109FECAEFVD ;
		private bool[] P00BI2_n109FECAEFVD ;
		private short[] P00BI2_A527FECAEEspecial ;
		private bool[] P00BI2_n527FECAEEspecial ;
		private short[] P00BI2_A528FECAECausalCAEEsp ;
		private bool[] P00BI2_n528FECAECausalCAEEsp ;
		private string[] P00BI2_A231FEHash ;
		private bool[] P00BI2_n231FEHash ;
		private string[] P00BI2_A156FEXMLFirmadoSinSobre ;
		private bool[] P00BI2_n156FEXMLFirmadoSinSobre ;
		/// <summary>
		/// The structure the builder fills, this procedure completes, and ToXml serializes; a fresh
		/// one is created by initialize for each run.
		/// </summary>
		private Sdtcfe_dgi_gub_uyCFEDefType AV8cfe_dgi_gub_uyCFEDefType ;
	}

	/// <summary>
	/// Supplies the SQL for pr_default; the array index is the cursor number passed to execute and
	/// close.
	/// </summary>
	public class recrearxmlcfecabid__default : DataStoreHelperBase
	{
		/// <summary>
		/// Order matters: index 0 is the locked select and index 1 the update, and their $n
		/// placeholders take the parameter values in the order they are passed.
		/// </summary>
		public override string[] getCursors( )
		{
			return new string[] {
				"SELECT FECabId, FEFechaAlta, EmpresaId, FEIDDocTipoCFE, FEIDDocNro, FEIDDocSerie, FECabTmstFirma, FECAENA, FECAEDnro, FECAEHnro, FECAEFVD, FECAEEspecial, FECAECausalCAEEsp, FEHash, FEXMLFirmadoSinSobre FROM FEFactura WHERE EmpresaId = $1 and FEFechaAlta = $2 and FECabId = $3 LIMIT 1 FOR UPDATE"
				,"UPDATE FEFactura SET FEHash=$1, FEXMLFirmadoSinSobre=$2 WHERE EmpresaId = $3 AND FEFechaAlta = $4 AND FECabId = $5"
			};
		}
	}

}
