using System;
using System.Globalization;
using GeneXus.Application;
using GeneXus.Procedure;
namespace GeneXus.Programs {
	/// <summary>
	/// A date and time in DGI's TmstFirma form: yyyy-MM-ddTHH:mm:ss with the local offset.
	/// </summary>
	public class prcfechahoraastring_old : GXProcedure {
		public prcfechahoraastring_old( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( DateTime aP0_FechaHora ,
							 out string aP1_FechaHoraString )
		{
			aP1_FechaHoraString = aP0_FechaHora.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
		}

	}

}
