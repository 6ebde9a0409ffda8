// Stand-in for the GDPR lookup server, as the game's proxy: Start runs before the first WWW.
using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

public static class GdprLookup {

	public static string country = RegionInfo.CurrentRegion.TwoLetterISORegionName;

	// The EU's 27, IS, LI and NO; GB and the unknown region (IV) answer "1" too.
	private static string[] s_AnswerOne = "AT BE BG HR CY CZ DK EE FI FR DE GR HU IE IT LV LT LU MT NL PL PT RO SK SI ES SE IS LI NO GB IV".Split(' ');

	public static void Start() {
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://+:8765/");
		listener.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:8765");
		Task.Run(() => {
			while(true) {
				listener.GetContext().Response.Close(Encoding.UTF8.GetBytes(Array.IndexOf(s_AnswerOne, country) >= 0 ? "1" : "0"), false);
			}
		});
	}
}
