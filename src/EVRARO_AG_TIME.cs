/*
 * Records the current time on HOME.home and writes it to TIME.json as a one-element JSON array.
 * The shared fields are set before the try block, so they hold the new time even if the file write
 * fails. The progress display is advanced on both paths.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace sync
{
	class EVRARO_AG_TIME
	{
		public static void get()
		{
			List<Object> mainList = new List<object>() { };

			DateTime date1 = DateTime.Now;
			// The hh and tt specifiers give a 12-hour clock with an AM/PM marker, so 14:05 is
			// written as 02:05 PM.
			String timeForUpdate = String.Format("{0:dd-MM-yyyy hh:mm:ss tt}", date1);
			HOME.home.TIME_FOR_UPDATE = timeForUpdate;

			String timeInMili = Myf.GetUnixTimstamp(date1).ToString();
			HOME.home.TIME_FOR_UPDATE_IN_MILI = timeInMili;

			try
			{
				// TIME and timeForUpdate carry the same formatted string; timeInMili is the Unix
				// timestamp text from the same instant.
				Root rt = new Root()
				{
					TIME = timeForUpdate,
					timeForUpdate = timeForUpdate,
					timeInMili = timeInMili
				};
				mainList.Add(rt);

				JsonSerializer serializer = new JsonSerializer();

				using (StreamWriter sw = File.CreateText(HOME.home.localJsonPath + "TIME.json"))
				{
					serializer.Serialize(sw, mainList);
					sw.Close();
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
			public string TIME { get; set; }
			public string timeForUpdate { get; set; }
			public string timeInMili { get; set; }
		}
	}
}
