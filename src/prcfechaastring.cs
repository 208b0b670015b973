/*
 * Formats a date as yyyy-MM-dd and drops the time; the invariant culture keeps the Gregorian
 * calendar and digits whatever the thread culture is.
 */
using System;
using System.Globalization;
using GeneXus.Application;
using GeneXus.Procedure;
namespace GeneXus.Programs {
	/// <summary>
	/// A date in DGI's form: yyyy-MM-dd.
	/// </summary>
	public class prcfechaastring : GXProcedure {
		public prcfechaastring( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( DateTime aP0_Fecha ,
							 out string aP1_FechaString )
		{
			aP1_FechaString = aP0_Fecha.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
		}

	}

}
