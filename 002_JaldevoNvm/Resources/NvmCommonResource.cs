namespace Jaldevo.Nvm
{
	/// <summary>Map label data: one "longitude,latitude,label,zoom level" line each.</summary>
	public static partial class NvmCommonResource
	{
		public const string ti_25_CountryLabelData =
			"-98,39,UNITED STATES,3\r\n" +
			"-106,56,CANADA,3\r\n" +
			"-52,-10,BRAZIL,3\r\n" +
			"100,35,CHINA,3\r\n" +
			"95,62,RUSSIA,3\r\n" +
			"134,-25,AUSTRALIA,3\r\n" +
			"79,22,INDIA,3\r\n" +
			"138,36,JAPAN,4\r\n" +
			"10,51,GERMANY,4\r\n" +
			"2,47,FRANCE,4\r\n" +
			"-2,54,UNITED KINGDOM,4\r\n" +
			"23,-30,SOUTH AFRICA,3\r\n" +
			"45,24,SAUDI ARABIA,3\r\n" +
			"117,-1,INDONESIA,3\r\n";

		public const string ti_26_SeaLabelData =
			"-160,20,NORTH PACIFIC OCEAN,2\r\n" +
			"-130,-25,SOUTH PACIFIC OCEAN,2\r\n" +
			"-40,30,NORTH ATLANTIC OCEAN,2\r\n" +
			"-15,-25,SOUTH ATLANTIC OCEAN,2\r\n" +
			"80,-20,INDIAN OCEAN,2\r\n" +
			"115,12,SOUTH CHINA SEA,4\r\n" +
			"18,35,MEDITERRANEAN SEA,4\r\n" +
			"3,56,NORTH SEA,4\r\n" +
			"38,20,RED SEA,4\r\n" +
			"65,15,ARABIAN SEA,4\r\n" +
			"125,30,EAST CHINA SEA,4\r\n" +
			"-90,25,GULF OF MEXICO,4\r\n";
	}
}
