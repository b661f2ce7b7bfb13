namespace Jaldevo.Nvm
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Runtime.CompilerServices;
	using System.Text;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Windows.Threading;
	using DevExpress.Xpf.Editors;
	using Microsoft.Win32;
	using Jaldevo.App.Dialogs;
	using Jaldevo.App.Windows;
	using Jaldevo.Extensions;
	using Jaldevo.Nvm.Types;
	using Jaldevo.Nvm.Windows;

	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		private readonly string codeBase;
		private readonly string instanceName;
		private readonly bool showDebugElements;

		/// <summary>
		/// The named mutex of this instance (name from BuildInstanceKey), held while the program runs.
		/// </summary>
		private Mutex instanceMutex;

		public App()
		{
			this.codeBase = Path.GetDirectoryName(typeof(App).Assembly.Location);
			this.instanceName = Process.GetCurrentProcess().ProcessName;
			this.showDebugElements = Debugger.IsAttached;
		}

		/// <summary>
		/// Values shared by the windows (e.g. the start arguments MainWindow handles once).
		/// </summary>
		public static Dictionary<string, object> SharedProperties { get; } = new Dictionary<string, object>();

		/// <summary>
		/// Values about the signed-in user that {JaldevoApp Key} bindings read.
		/// </summary>
		public static Dictionary<string, object> UserInformation { get; } = new Dictionary<string, object>();

		/// <summary>
		/// The texts of the program's language by id.
		/// </summary>
		public static AppLanguage Language { get; } = new AppLanguage();

		/// <summary>
		/// Server functions the windows call directly.
		/// </summary>
		public static AppFunctions Func { get; } = new AppFunctions();

		/// <summary>
		/// The user's option groups.
		/// </summary>
		public static OptionManager Option => OptionManager.Shared;

		/// <summary>
		/// Startup: App's own steps in order, ending with the sign-in window.
		/// </summary>
		private void OnStartup(object sender, StartupEventArgs e)
		{
			this.instanceMutex = new Mutex(false, this.BuildInstanceKey());
			this.ApplyStartupArguments(e.Args);
			this.InitializeLog();
			this.InitializeLib();
			this.LoadOptions();
			this.SubscribeToErrorMessages();
			this.CloseOtherProcesses();
			this.ShowSignIn();
		}

		/// <summary>
		/// Texts of the program's language: an id's text comes from the application resources, the id
		/// itself when there is none.
		/// </summary>
		public sealed class AppLanguage
		{
			public string GetLanguageText(string id)
			{
				return id.GetString();
			}
		}

		/// <summary>
		/// Server functions the windows call directly.
		/// </summary>
		public sealed class AppFunctions
		{
			/// <summary>
			/// The address to send Jaldevo coins to when buying points.
			/// </summary>
			public Task<string> GetJaldevoCoinAddressAsync()
			{
				return Task.Run(() => Jaldevo.Server.NvmServer.Shared.GetCoinAddress());
			}
		}

		/// <summary>
		/// Сохраняет аргументы запуска и общие значения приложения.
		/// </summary>
		/// <param name="args">Аргументы командной строки.</param>
		public void ApplyStartupArguments(string[] args)
		{
			Dictionary<string, object> values = SharedProperties;
			values[EmbeddedStringTable.Lookup(28657)] = args;
			values[EmbeddedStringTable.Lookup(28199)] = this.LoadImage(EmbeddedStringTable.Lookup(24996), UriKind.Relative);
			// Collapsed hides the debug elements and takes no layout space.
			values[EmbeddedStringTable.Lookup(25027)] = this.showDebugElements ? Visibility.Visible : Visibility.Collapsed;
			// True when the primary screen's width or height is below its threshold from the constant table.
			values[EmbeddedStringTable.Lookup(25056)] = SystemParameters.PrimaryScreenWidth < ConstantTable.qnv(0) || SystemParameters.PrimaryScreenHeight < ConstantTable.qnv(1);
			GC.KeepAlive(this.instanceMutex);
		}

		/// <summary>
		/// Возвращает источник изображения.
		/// </summary>
		/// <param name="uri">Путь до ресурса.</param>
		/// <param name="uriKind">Вид пути до файла.</param>
		/// <returns>Источник изображения.</returns>
		private ImageSource LoadImage(string uri, UriKind uriKind = UriKind.Relative)
		{
			return ImageLoader.LoadOrBlank(new Uri(uri, uriKind));
		}

		/// <summary>
		/// Инициализирует лог.
		/// </summary>
		private void InitializeLog()
		{
			using (RegistryKey softwareKey = Registry.CurrentUser.CreateSubKey(ProgramRegistry.SoftwareKey))
			{
				bool? remember = RegistryValueReader.ReadBool(softwareKey, EmbeddedStringTable.Lookup(24613));
				// A missing or null value counts as false, so only an explicit true runs this
				// branch.
				if (remember == true)
				{
					Trace.Listeners.Add(new TextWriterTraceListener(Path.Combine(Logger.LogFolder, this.GetType().Assembly.GetName().Name + ".trace.log")));
				}
			}

			string[] logLines =
			{
				typeof(App).Assembly.GetName().Name,
				EmbeddedStringTable.Lookup(24622),
				typeof(App).Assembly.GetName().Version.ToString(),
				EmbeddedStringTable.Lookup(24644),
				IntPtr.Size == 4 ? EmbeddedStringTable.Lookup(30098) : EmbeddedStringTable.Lookup(24677),
				EmbeddedStringTable.Lookup(30121),
			};
			Logger.Info(string.Concat(logLines), EmbeddedStringTable.Lookup(24351), EmbeddedStringTable.Lookup(24407));
		}

		/// <summary>
		/// Инициализирует библиотеку.
		/// </summary>
		private void InitializeLib()
		{
			Task.Run(() => CultureInfo.GetCultureInfo(""));
			Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => Directory.CreateDirectory(Logger.LogFolder)), DispatcherPriority.ApplicationIdle);
			ServicePointManager.Expect100Continue = false;

			// Both tasks start at once and run side by side; the array is passed on without
			// waiting here.
			Task[] auxiliaryTasks = new Task[2];
			auxiliaryTasks[0] = Task.Run(() => UserSettings.Instance);
			auxiliaryTasks[1] = Task.Run(() => RuntimeHelpers.RunClassConstructor(typeof(Translations).TypeHandle));
			Task.WhenAll(auxiliaryTasks);

			// Any failure of this call is ignored, and startup goes on to the next step.
			try
			{
				File.Copy(LocalizedText.NativeLibrarySourcePath, LocalizedText.NativeLibraryPath, true);
			}
			catch
			{
			}

			NativeLibrary.Load(LocalizedText.NativeLibraryPath);
		}

		/// <summary>
		/// Подписывается на сообщения об ошибках.
		/// </summary>
		private void SubscribeToErrorMessages()
		{
			ErrorMessageSource.Shared.ErrorMessage += new EventHandler<string>(this.OnErrorMessage);
		}

		/// <summary>
		/// Отображает окно авторизации.
		/// </summary>
		private void ShowSignIn()
		{
			SignInWindow signInWindow = new SignInWindow();
			signInWindow.Loaded += new RoutedEventHandler(this.OnSignInWindowLoaded);
			signInWindow.Show();
		}

		/// <summary>
		/// Закрывает другие процессы.
		/// </summary>
		private void CloseOtherProcesses()
		{
			try
			{
				Process[] processes = Process.GetProcessesByName(EmbeddedStringTable.Lookup(24433));
				for (int i = 0; i < processes.Length; i++)
				{
					ProcessKiller.KillUnlessCurrent(processes[i]);
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex, EmbeddedStringTable.Lookup(24421), EmbeddedStringTable.Lookup(24249));
			}
		}

		/// <summary>
		/// Очищает ресурсы и завершает приложение.
		/// </summary>
		/// <param name="sender">Отправитель.</param>
		/// <param name="e">Аргументы.</param>
		private void OnExit(object sender, ExitEventArgs e)
		{
			File.Delete(LocalizedText.NativeLibraryPath);
			Logger.Info(string.Concat(typeof(App).Assembly.GetName().Name, EmbeddedStringTable.Lookup(24230)), EmbeddedStringTable.Lookup(24237), EmbeddedStringTable.Lookup(24308));
			Environment.Exit(0);
		}

		/// <summary>
		/// Обработчик необработанных исключений.
		/// </summary>
		/// <param name="sender">Отправитель.</param>
		/// <param name="e">Аргументы.</param>
		private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			try
			{
				SendReport(e.Exception);
			}
			finally
			{
				// Set in finally so the exception counts as handled even when reporting it throws;
				// a handled dispatcher exception does not end the application.
				e.Handled = true;
			}
		}

		/// <summary>
		/// Запрашивает повторную авторизацию для основного окна.
		/// </summary>
		internal static void RequestSignIn()
		{
			MainWindow mainWindow = OpenWindows.FirstMainWindow();
			// Returns with nothing shown when there is no main window or it is not visible.
			if (mainWindow == null || !mainWindow.IsVisible)
			{
				return;
			}

			SignInWindow signInWindow = new SignInWindow(false, false);
			signInWindow.SetOwner(OpenWindows.ActiveOrMainWindow());
			// Closing is cancelled unless one of the two checks passes, so the user cannot just
			// close the window.
			signInWindow.Closing += new CancelEventHandler((sender, e) =>
			{
				if (signInWindow.DialogResult != true && !signInWindow.ShowConfirm(EmbeddedStringTable.Lookup(27260)))
				{
					e.Cancel = true;
				}
			});

			bool? signInResult = signInWindow.ShowDialog();
			// Null, from a window closed without a result, is handled the same as false.
			if (signInResult != true)
			{
				mainWindow.Close();
			}
		}

		/// <summary>
		/// Возвращает первое подходящее окно приложения.
		/// </summary>
		/// <returns>Экземпляр окна.</returns>
		private static Window FindWindow()
		{
			return Application.Current.Windows.OfType<Window>().FirstOrDefault(window => window.IsActive);
		}

		/// <summary>
		/// Отправляет отчет об ошибке.
		/// </summary>
		/// <param name="exception">Исключение.</param>
		public static void SendReport(Exception exception)
		{
			CrashReportDialog dialog = new CrashReportDialog();
			dialog.SetOwner(OpenWindows.ActiveOrMainWindow());
			string reportAddress = EmbeddedStringTable.Lookup(23889);
			// The cast throws InvalidCastException if the value is not a string.
			dialog.ShowReport(exception, reportAddress, (string)exception.Data[EmbeddedStringTable.Lookup(23880)]);
		}

		/// <summary>
		/// Передает команды запуска основному окну.
		/// </summary>
		/// <param name="args">Аргументы.</param>
		private void ProcessCommandLine(IEnumerable<string> args)
		{
			Logger.Info(string.Concat(EmbeddedStringTable.Lookup(23912), string.Join(EmbeddedStringTable.Lookup(23766), args)), EmbeddedStringTable.Lookup(11071), EmbeddedStringTable.Lookup(11110));
			this.MainWindow?.Activate();

			MainWindow mainWindow = OpenWindows.FirstMainWindow();
			if (mainWindow != null)
			{
				try
				{
					mainWindow.HandleMessage(args);
				}
				catch (Exception ex)
				{
					SendReport(ex);
				}
			}
			else
			{
				Logger.Warn(string.Concat(EmbeddedStringTable.Lookup(10860), string.Join(EmbeddedStringTable.Lookup(3978), args)), EmbeddedStringTable.Lookup(11071), EmbeddedStringTable.Lookup(11110));
			}
		}

		/// <summary>
		/// Возвращает основное окно программы.
		/// </summary>
		/// <returns>Основное окно программы.</returns>
		private static MainWindow FindMainWindow()
		{
			foreach (Window window in Application.Current.Windows)
			{
				// Returns the first match in the order of Application.Windows, or null when none
				// matches.
				if (window is MainWindow mainWindow && mainWindow.IsLoaded)
				{
					return mainWindow;
				}
			}

			return null;
		}

		/// <summary>
		/// Загружает настройки пользователя.
		/// </summary>
		private void LoadOptions()
		{
			using (RegistryKey softwareKey = Registry.CurrentUser.CreateSubKey(ProgramRegistry.SoftwareKey))
			{
				// Settings are imported only while the flag is unset and the source key exists.
				if (!softwareKey.Get(EmbeddedStringTable.Lookup(4062), false))
				{
					if (Registry.CurrentUser.OpenSubKey(EmbeddedStringTable.Lookup(4084)) != null)
					{
						this.ImportVisualSettings(softwareKey);
					}
				}

				// One-time defaults. The marker is written last, so if an earlier write throws,
				// the defaults are tried again on the next start.
				if (!softwareKey.Get(EmbeddedStringTable.Lookup(4077), false))
				{
					softwareKey.SetValue(EmbeddedStringTable.Lookup(3852), 2);
					softwareKey.SetValue(EmbeddedStringTable.Lookup(3844), 6);
					softwareKey.SetValue(EmbeddedStringTable.Lookup(4077), true);
				}
			}

			Application.Current.ApplySkin(null);
			NvmApp.Current.GeneralOptions = Option.General;
		}

		/// <summary>
		/// Переносит настройки экрана.
		/// </summary>
		/// <param name="key">Ключ записей.</param>
		private void ImportVisualSettings(RegistryKey key)
		{
			using (RegistryKey visualKey = Registry.CurrentUser.CreateSubKey(EmbeddedStringTable.Lookup(3951)))
			{
				// A missing value is read as an empty byte array, not null.
				key.SetValue(EmbeddedStringTable.Lookup(3720), Encoding.Unicode.GetString(ByteArrays.NonEmptyOr((byte[])visualKey.GetValue(EmbeddedStringTable.Lookup(3727), new byte[0]), Encoding.Unicode.GetBytes(EmbeddedStringTable.Lookup(3772)))));
				key.SetValue(EmbeddedStringTable.Lookup(3820), Encoding.Unicode.GetString(ByteArrays.NonEmptyOr((byte[])visualKey.GetValue(EmbeddedStringTable.Lookup(3605), new byte[0]), Encoding.Unicode.GetBytes(EmbeddedStringTable.Lookup(3590)))));

				double? firstValue = RegistryValueReader.ReadDouble(visualKey, EmbeddedStringTable.Lookup(3653));
				// A lifted comparison with null gives false. Missing maps to false, 1.0 to true,
				// and 2.0 to false.
				key.SetValue(EmbeddedStringTable.Lookup(3620), firstValue == 1);

				double? secondValue = RegistryValueReader.ReadDouble(visualKey, EmbeddedStringTable.Lookup(3796));
				key.SetValue(EmbeddedStringTable.Lookup(3796), secondValue == 1);
			}

			key.SetValue(EmbeddedStringTable.Lookup(3357), new bool?(true));
		}

		/// <summary>
		/// Обработчик открытия подсказки.
		/// </summary>
		/// <param name="sender">Отправитель.</param>
		/// <param name="e">Аргументы.</param>
		private void OnToolTipOpened(object sender, RoutedEventArgs e)
		{
			ToolTip toolTip = sender as ToolTip;
			if (toolTip == null)
			{
				return;
			}

			FrameworkElement element = toolTip.PlacementTarget as FrameworkElement;
			if (element == null)
			{
				return;
			}

			// DetachToolTip clears this link and removes both handlers added here.
			ToolTipPlacement.SetPlacedToolTip(element, toolTip);
			element.MouseLeave += new MouseEventHandler(this.DetachToolTip);
			element.MouseMove += new MouseEventHandler(this.UpdateToolTipPosition);
		}

		/// <summary>
		/// Отключает подсказку от элемента.
		/// </summary>
		/// <param name="sender">Элемент.</param>
		/// <param name="e">Аргументы.</param>
		private void DetachToolTip(object sender, MouseEventArgs e)
		{
			FrameworkElement element = sender as FrameworkElement;
			if (element == null)
			{
				return;
			}

			ToolTipPlacement.SetPlacedToolTip(element, null);
			element.MouseMove -= new MouseEventHandler(this.UpdateToolTipPosition);
			element.MouseLeave -= new MouseEventHandler(this.DetachToolTip);
		}

		/// <summary>
		/// Обновляет положение подсказки элемента.
		/// </summary>
		/// <param name="sender">Элемент.</param>
		/// <param name="e">Аргументы.</param>
		private void UpdateToolTipPosition(object sender, MouseEventArgs e)
		{
			FrameworkElement element = sender as FrameworkElement;
			if (element == null)
			{
				return;
			}

			ToolTip toolTip = element.GetValue(ToolTipPlacement.PlacedToolTipProperty) as ToolTip;
			if (toolTip == null)
			{
				return;
			}

			// A FrameworkElement is always an IInputElement, so this check passes whenever it is
			// reached.
			IInputElement inputElement = sender as IInputElement;
			if (inputElement != null)
			{
				this.PlaceToolTip(inputElement, toolTip);
			}
		}

		/// <summary>
		/// Размещает подсказку рядом с курсором.
		/// </summary>
		/// <param name="element">Элемент, относительно которого размещается подсказка.</param>
		/// <param name="toolTip">Подсказка.</param>
		private void PlaceToolTip(IInputElement element, ToolTip toolTip)
		{
			// With Relative placement the offsets are measured from the placement target's
			// top-left corner. That is the same origin Mouse.GetPosition uses when the element is
			// the target.
			toolTip.Placement = PlacementMode.Relative;
			// Example: a cursor at (40, 12) with a constant of k puts the tooltip at (40 + k, 12 +
			// k).
			toolTip.HorizontalOffset = Mouse.GetPosition(element).X + ConstantTable.qnv(2);
			toolTip.VerticalOffset = Mouse.GetPosition(element).Y + ConstantTable.qnv(2);
		}

		/// <summary>
		/// Обработчик загрузки поля ввода.
		/// </summary>
		/// <param name="sender">Отправитель.</param>
		/// <param name="e">Аргументы.</param>
		private void OnTextEditLoaded(object sender, RoutedEventArgs e)
		{
			TextEdit textEdit = e.Source as TextEdit;
			if (textEdit != null)
			{
				ToolTipService.SetInitialShowDelay(textEdit, 10);
			}
		}

		/// <summary>
		/// Возвращает ключ текущего экземпляра приложения.
		/// </summary>
		/// <returns>Ключ экземпляра.</returns>
		private string BuildInstanceKey()
		{
			return string.Concat(true, this.instanceName, EmbeddedStringTable.Lookup(3254), string.Concat(this.instanceName, EmbeddedStringTable.Lookup(3194)));
		}

		/// <summary>
		/// Обработчик сообщения об ошибке.
		/// </summary>
		/// <param name="sender">Отправитель.</param>
		/// <param name="message">Текст сообщения.</param>
		private void OnErrorMessage(object sender, string message)
		{
			// On the application's own thread a warning dialog is shown and nothing is logged.
			if (this.Dispatcher.Thread == Thread.CurrentThread)
			{
				MessageDialog.Show(message, OpenWindows.ActiveOrMainWindow(), MessageDialogType.Warning);
				return;
			}

			Logger.Info(message, EmbeddedStringTable.Lookup(57933), EmbeddedStringTable.Lookup(57748));
		}

		/// <summary>
		/// Обработчик загрузки окна авторизации.
		/// </summary>
		/// <param name="sender">Отправитель.</param>
		/// <param name="e">Аргументы.</param>
		private void OnSignInWindowLoaded(object sender, RoutedEventArgs e)
		{
			this.MainWindow?.Activate();
		}

		static App()
		{
			iv.gvu();
		}
	}
}
