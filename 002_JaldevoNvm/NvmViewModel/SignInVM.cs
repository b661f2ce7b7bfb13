using System;
using System.Linq;
using Jaldevo.App.User;
using Jaldevo.Nvm.Clients;
using Jaldevo.Nvm.Types;
using Jaldevo.Server;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// View model of the sign-in window: the ID and password, what is remembered between runs
    /// (<see cref="SignInMemory"/>) and the sign-in through the server.
    /// </summary>
    public partial class SignInVM : NvmViewModelBase
    {
        /// <summary>Auto sign-in is offered only once per program run, never after a sign-out.</summary>
        private static bool autoSignInUsed;

        private string userID;
        private string password;
        private bool saveID;
        private bool savePassword;
        private bool signInAuto;
        private bool isBusy;
        private string errorMessage;
        private TimeSpan? freePeriod;

        public SignInVM()
        {
        }

        #region Properties

        public string UserID
        {
            get => userID;
            set => SetProperty(ref userID, value);
        }

        public string Password
        {
            get => password;
            set => SetProperty(ref password, value);
        }

        public bool SaveID
        {
            get => saveID;
            set
            {
                if (SetProperty(ref saveID, value) && !value)
                {
                    SavePassword = false;
                }
            }
        }

        /// <summary>Saving the password also saves the ID.</summary>
        public bool SavePassword
        {
            get => savePassword;
            set
            {
                if (!SetProperty(ref savePassword, value))
                {
                    return;
                }
                if (value)
                {
                    SaveID = true;
                }
                else
                {
                    SignInAuto = false;
                }
            }
        }

        /// <summary>Signing in automatically needs the saved ID and password.</summary>
        public bool SignInAuto
        {
            get => signInAuto;
            set
            {
                if (SetProperty(ref signInAuto, value) && value)
                {
                    SavePassword = true;
                }
            }
        }

        /// <summary>The auto sign-in checkbox is offered (false when the window re-authenticates).</summary>
        public bool ShowSignInAuto { get; private set; } = true;

        /// <summary>The window may sign in by itself now: first showing of the run, with a saved ID and password.</summary>
        public bool CanSignInAuto =>
            ShowSignInAuto && !autoSignInUsed && !string.IsNullOrEmpty(UserID) && !string.IsNullOrEmpty(Password);

        public bool IsBusy
        {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }

        /// <summary>Why the last sign-in failed; null after a success.</summary>
        public string ErrorMessage
        {
            get => errorMessage;
            private set => SetProperty(ref errorMessage, value);
        }

        /// <summary>Time left of a free period; null when the account has none.</summary>
        public TimeSpan? timeFL
        {
            get => freePeriod;
            private set => SetProperty(ref freePeriod, value);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called by the window's constructor: fills the remembered values.
        /// <paramref name="showAutoSignOut"/> false (re-authentication) offers no auto sign-in;
        /// <paramref name="isSignOut"/> false keeps the signed-in user's ID.
        /// </summary>
        public void Init(bool showAutoSignOut, bool isSignOut)
        {
            ShowSignInAuto = showAutoSignOut;
            RaisePropertyChanged(nameof(ShowSignInAuto));

            SignInMemory memory = SignInMemory.Load();
            saveID = memory.SaveID;
            savePassword = memory.SavePassword;
            signInAuto = memory.SignInAuto && showAutoSignOut;
            UserID = memory.UserID;
            Password = memory.Password;
            if (!isSignOut && CurrentUser.Shared.IsLogin())
            {
                UserID = CurrentUser.Shared.UserId;
            }
            RaisePropertyChanged(nameof(SaveID));
            RaisePropertyChanged(nameof(SavePassword));
            RaisePropertyChanged(nameof(SignInAuto));
            RaisePropertyChanged(nameof(CanSignInAuto));
        }

        public void OnLoaded()
        {
            IsBusy = false;
            ErrorMessage = null;
        }

        /// <summary>
        /// Signs in with <see cref="UserID"/> and <see cref="Password"/>. On success the server's port list is loaded, the
        /// current user is set and the choices are remembered; on failure <see cref="ErrorMessage"/> tells why.
        /// </summary>
        public bool SignIn()
        {
            autoSignInUsed = true;
            IsBusy = true;
            try
            {
                SignInResult result = NvmServer.Shared.SignIn(UserID, Password);
                if (!result.Succeeded)
                {
                    ErrorMessage = GetErrorMessage(result.Error);
                    return false;
                }

                ServerSession session = result.Session;
                // The port list that the map, the port search, the anchor zones and the voyage managers read.
                Config.Ports = NvmServer.Shared.GetPorts().Select(p => new Jaldevo.Types.Port
                {
                    PortId = p.PortId,
                    Name = p.Name,
                    UnLocode = p.UnLocode,
                    Latitude = p.Lat,
                    Longitude = p.Lon,
                    UtcOffset = TimeSpan.FromHours(p.UtcOffset),
                    EsspECA = TimeSpan.FromHours(p.UtcOffset),
                    ZoomLevel = p.ZoomLevel,
                    IsLocalEca = p.IsLocalEca,
                }).ToList();
                CurrentUser.Shared.SignIn(session.UserId, session.UserCode, session.UserName, session.CompanyCode, session.CompanyName,
                    UserSettings.Instance.Personal);
                UserID = session.UserId;
                ErrorMessage = null;
                timeFL = null;
                Remember();
                return true;
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException || ex is ServerException)
            {
                ErrorMessage = ex.Message;
                return false;
            }
            finally
            {
                IsBusy = false;
                RaisePropertyChanged(nameof(CanSignInAuto));
            }
        }

        /// <summary>
        /// After the main window closed: the password is forgotten unless saved, and no auto sign-in follows.
        /// </summary>
        public void OnMainWindowClosed()
        {
            autoSignInUsed = true;
            IsBusy = false;
            if (!SavePassword)
            {
                Password = null;
            }
            if (!SaveID)
            {
                UserID = null;
            }
            RaisePropertyChanged(nameof(CanSignInAuto));
        }

        private void Remember()
        {
            try
            {
                new SignInMemory
                {
                    UserID = UserID,
                    Password = Password,
                    SaveID = SaveID,
                    SavePassword = SavePassword,
                    SignInAuto = SignInAuto,
                }.Save();
            }
            catch (Exception ex) when (ex is System.Security.SecurityException || ex is UnauthorizedAccessException || ex is System.ComponentModel.Win32Exception)
            {
                System.Diagnostics.Trace.WriteLine("Sign-in choices not saved: " + ex.Message);
            }
        }

        private static string GetErrorMessage(SignInError error)
        {
            switch (error)
            {
                case SignInError.EmptyUserId:
                    return "Enter your ID.";
                case SignInError.EmptyPassword:
                    return "Enter your password.";
                default:
                    return "The ID or password is not correct.";
            }
        }

        #endregion
    }
}
