namespace Jaldevo.Nvm
{
	/// <summary>Tooltips of the voyage manager's speed and ECA consumption cells.</summary>
	public static partial class Messages
	{
		public const string IDS_Condition = "condition";
		public const string IDS_Distance01 = "The speed and consumption of this vessel are not correct.";
		public const string IDS_Distance02 = "Check the vessel's conditions.";
		public const string IDS_Eca_AllEca = "Normal consumption; the whole leg is in an ECA.";
		public const string IDS_Eca_DistanceZero = "ECA distance is counted as zero.";
		public const string IDS_Eca_DistanceZeroAllEca = "ECA distance is counted as zero; the whole leg is in an ECA.";
		public const string IDS_Eca_DistanceZeroPartEca = "ECA distance is counted as zero; part of the leg is in an ECA.";
		public const string IDS_Eca_EcaPortAllEca = "ECA port; the whole leg is in an ECA.";
		public const string IDS_Eca_EcaPortNormal = "ECA port.";
		public const string IDS_Eca_EcaPortPartEca = "ECA port; part of the leg is in an ECA.";
		public const string IDS_Eca_FullDistance = "The full distance is counted as ECA distance.";
		public const string IDS_Eca_IncludeDistance = "ECA distance is included.";
		public const string IDS_Eca_IncludePartEcaDistance = "The ECA part of the distance is included.";
		public const string IDS_Eca_Normal = "Normal consumption.";
		public const string IDS_Eca_PartDistance = "Part of the distance is counted as ECA distance.";
		public const string IDS_Eca_PartEca = "Normal consumption; part of the leg is in an ECA.";
		public const string IDS_NoSpeedType = "No speed type";
		public const string InvalidLocalFilter = "The local filter is not valid.";
	}
}
