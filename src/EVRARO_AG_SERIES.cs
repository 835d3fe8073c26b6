/*
 * Exports account-group series rows as a JSON array to SERIES.json in the local JSON folder. Rows
 * come from an ODBC query, which can be replaced by a configured one. Each row's GRAC_CODE and
 * GRAC_HEAD become the ATP and NM fields of a Root. The progress display is advanced on both the
 * success path and the error path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using Newtonsoft.Json;


namespace sync
{
	class EVRARO_AG_SERIES
	{
		public static void get()
		{
			string yr = "20" + HOME.home.year.Substring(0, 2);
			System.Data.Odbc.OdbcConnection cnn = Myf.getSqlConnection();
			String qry = "SELECT GRAC_CODE,GRAC_HEAD FROM MST_ACG_MAST";
			
			String configQry = Myf.getQuery("SERIES");
			// A configured query is used only when it is not empty; otherwise the built-in
			// MST_ACG_MAST query runs.
			qry = configQry != "" ? configQry : qry;
			
			// Any replacement query must still return GRAC_CODE and GRAC_HEAD columns, because the
			// loop reads them by name.
			DataTable dt = Myf.dataFromConnStringQry(qry: qry, conn: cnn);

			List<Root> mainList = new List<Root>();

			try
			{
				foreach (DataRow row in dt.Rows)
				{
					Root rt = new Root()
					{
						ATP = Myf.rEsc(row["GRAC_CODE"].ToString()),
						NM = Myf.rEsc(row["GRAC_HEAD"].ToString())
					};
					mainList.Add(rt);
				}

				JsonSerializer serializer = new JsonSerializer();

				using (StreamWriter sw = File.CreateText(HOME.home.localJsonPath + "SERIES.json"))
				{
					serializer.Serialize(sw, mainList);
					sw.Close();
					// The progress update goes through Invoke, so it runs on the UI control's
					// thread.
					HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
				}
			}
			catch (Exception e)
			{
				Myf.writeError(e.ToString());
				HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
			}
		}


		public class Root
		{
			public string ATP { get; set; }
			public string NM { get; set; }
		}

	}
}
