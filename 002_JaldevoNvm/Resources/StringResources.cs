namespace Jaldevo.Nvm.Resources
{
	/// <summary>Texts of the simple voyage manager (next voyage, monitoring).</summary>
	public static partial class StringResources
	{
		public const string Button_Cancel = "Cancel";
		public const string Button_Create = "Create";
		public const string Button_CreatePreVoyage = "Create previous voyage";
		public const string Button_GoBackTo = "Go back";
		public const string Button_GoBackToCreatePreVoyage = "Go back to create previous voyage";
		public const string Button_No = "No";
		public const string Control_Simple_Monitoring_Update_Cumdis = "Update cumulative distance";
		public const string Label_CalculateCumulDistance = "Calculate cumulative distance";
		public const string Label_CreateNextVoyage = "Create next voyage";
		public const string Label_CreateNextVoyage_NextVoyageNotCreated = "The next voyage could not be created.";
		public const string Label_CurrentPosition = "Current position";
		public const string Label_MainWindow_SimpleVoyageManager_NextVoyage_Tooltip = "Open the {0}";
		public const string Label_SimpleVoyageManager_View_Button_CreateNextVoyage_NextVoyageExist = "Next voyage";
		public const string Label_SimpleVoyageManager_View_Button_CreateNextVoyage_NextVoyageNotExist = "Create next voyage";
		public const string Label_SimpleVoyageManager_View_IfNextVoyageExists_FirstPort = "first port";
		public const string Label_SimpleVoyageManager_View_IfNextVoyageExists_NextVoyage = "next voyage";
		public const string Message_AisMonitoringFailure = "AIS monitoring failed.";
		public const string Message_ConfirmToStartMonitoring = "Start monitoring from {0} every {1}?";
		public const string Message_InvalidMonitoringVessel = "The vessel cannot be monitored.";
		public const string Message_MonitoringStarted = "Monitoring started (every {0}).";
		public const string Message_OpenLatestVoyage = "Open the latest voyage {0}?";
		public const string Message_SessionExpired = "Your session has expired. Please sign in again.";
		public const string Message_SimpleVoyageManager_InvalidData = "The voyage data is not valid.";
		public const string Message_SimpleVoyageManager_OperationFail = "The operation failed.";
		public const string Message_VoyageCompleted = "The voyage {0} is completed.";
		public const string Message_WhenYouMonitoring = "The voyage will be changed while it is monitored. Continue?";
		public const string Messasge_ComfirmToGoBackToCreatVoyage = "Go back to {0}?";
		public const string Messasge_CreateNextVoyage_ComfirmToCreate_Title = "Create the next voyage?";
		public const string Messasge_CreateNextVoyage_Delete = "Delete the next voyage?";
		public const string Messasge_CreateNextVoyage_SaveChanges = "Save changes";
		public const string Messasge_GoBackToCreateVoyage = "Save the voyage before you go back to {0}.";
		public const string Messasge_SimpleVoyageManager_ConfirmToCreateNextVoyage = "Create the next voyage from this voyage?";
		public const string Messasge_TheLastPositionCannotBeSet = "The last position cannot be set.";
	}
}
