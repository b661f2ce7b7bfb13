using System;
using System.IO;
using System.Linq;
using Jaldevo.App.User;
using Jaldevo.Nvm.Clients;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel;
using Jaldevo.Server;
using Newtonsoft.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Nvm.Tests
{
    /// <summary>
    /// The start chain's data side as SignInWindow and MainWindow join it: SignInVM signs in against the server
    /// named by the settings, MainVM loads the user's folders and voyages, and signing out ends the session.
    /// </summary>
    public class StartChainTests : IDisposable
    {
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "nvm-test-" + Guid.NewGuid().ToString("N"));

        public StartChainTests()
        {
            Directory.CreateDirectory(dataFolder);
            var settings = new ServerSettings
            {
                Account = new ServerAccount { UserId = "captain", Password = "s3cret", UserName = "Captain", UserCode = "U7", CompanyCode = "C7", CompanyName = "Fleet" },
            };
            File.WriteAllText(Path.Combine(dataFolder, ServerSettings.FileName), JsonConvert.SerializeObject(settings));
            NvmServer.Shared = new NvmServer(dataFolder);
        }

        public void Dispose()
        {
            NvmServer.Shared.SignOut();
            CurrentUser.Shared.SignOut();
            Directory.Delete(dataFolder, true);
        }

        private static SignInVM SignIn(string userId, string password, out bool signedIn)
        {
            var vm = new SignInVM();
            vm.Init(true, true);
            vm.UserID = userId;
            vm.Password = password;
            signedIn = vm.SignIn();
            return vm;
        }

        [Fact]
        public void SignIn_AcceptsTheSettingsAccountOnly()
        {
            var refused = SignIn("demo", "demo", out bool demoSignedIn);
            Assert.False(demoSignedIn);
            Assert.False(string.IsNullOrEmpty(refused.ErrorMessage));

            SignIn("captain", "wrong", out bool wrongSignedIn);
            Assert.False(wrongSignedIn);
            Assert.False(CurrentUser.Shared.IsLogin());

            var accepted = SignIn("CAPTAIN", "s3cret", out bool signedIn);
            Assert.True(signedIn);
            Assert.Null(accepted.ErrorMessage);
            Assert.True(CurrentUser.Shared.IsLogin());
            Assert.Equal("C7", CurrentUser.Shared.Company.Code);
        }

        [Fact]
        public void MainVM_LoadsTheUsersFoldersAndVoyages_SignOutEndsTheSession()
        {
            SignIn("captain", "s3cret", out _);
            var client = new VoyageClient();
            var folder = client.InsertFolder("Pacific", null);
            var saved = client.Save(new Voyage { Name = "Busan - Long Beach", FolderKey = folder.Key });

            var main = new MainVM(client);
            main.Refresh();

            var pacific = Assert.Single(main.RootFolder.SubFolders);
            Assert.Equal("Pacific", pacific.Name);
            var voyages = Assert.IsAssignableFrom<System.Collections.Generic.IEnumerable<Voyage>>(pacific.Data[MainVM.VoyagesDataKey]);
            Assert.Equal(saved.Key, Assert.Single(voyages).Key);
            Assert.Equal("Busan - Long Beach", main.CurrentUserVoyages.Single().Name);

            main.SignOut();
            Assert.False(NvmServer.Shared.IsSignedIn);
            Assert.False(CurrentUser.Shared.IsLogin());
        }
    }
}
