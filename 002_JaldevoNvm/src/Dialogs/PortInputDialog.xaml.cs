using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using DevExpress.Xpf.Editors;
using Jaldevo.App;
using Jaldevo.App.Controls;
using Jaldevo.App.Windows;
using Jaldevo.Types;

namespace Jaldevo.Nvm.Dialogs
{
public partial class PortInputDialog : BaseWindow
{
/// <summary>
/// Событие после закрытия формы
/// </summary>
public event FinishEventHandler OnConfirm;

/// <summary>
/// Зависимость для отображения порта
/// </summary>
public static readonly System.Windows.DependencyProperty SelectedPortProperty =
  System.Windows.DependencyProperty.Register("SelectedPort", typeof(IPort), typeof(PortInputDialog), new PropertyMetadata(null));

/// <summary>
/// Выбранный порт
/// </summary>
public IPort SelectedPort
{
  get => (IPort)GetValue(SelectedPortProperty);
  set => SetValue(SelectedPortProperty, value);
}

/// <summary>
/// Зависимость для отображения времени
/// </summary>
public static readonly System.Windows.DependencyProperty TimeProperty =
  System.Windows.DependencyProperty.Register("Time", typeof(DateTime?), typeof(PortInputDialog), new PropertyMetadata(null));

/// <summary>
/// Выбранное время
/// </summary>
public DateTime? Time
{
  get => (System.DateTime?)GetValue(TimeProperty);
  set => SetValue(TimeProperty, value);
}

/// <summary>
/// Зависимость для отображения разницы часовых поясов
/// </summary>
public static readonly System.Windows.DependencyProperty TimeZoneProperty =
  System.Windows.DependencyProperty.Register("TimeZone", typeof(TimeSpan), typeof(PortInputDialog), new PropertyMetadata(TimeZoneInfo.Local.BaseUtcOffset));

/// <summary>
/// Разница часовых поясов
/// </summary>
public TimeSpan TimeZone
{
  get => (TimeSpan)GetValue(TimeZoneProperty);
  set => SetValue(TimeZoneProperty, value);
}

/// <summary>
/// Зависимость для признака разрешения выбора альтернативного порта
/// </summary>
public static readonly System.Windows.DependencyProperty PortEditableProperty =
  System.Windows.DependencyProperty.Register("PortEditable", typeof(bool), typeof(PortInputDialog), new PropertyMetadata(true));

/// <summary>
/// Признак разрешения выбора альтернативного порта
/// </summary>
public bool PortEditable
{
  get => (bool)GetValue(PortEditableProperty);
  set => SetValue(PortEditableProperty, value);
}

/// <summary>
/// Окно.
/// </summary>
public PortInputDialog(string title)
{
  InitializeComponent();
  SetLocalization(this, title);
}

/// <summary>
/// Клик на кнопке "Выбрать".
/// </summary>
private void OkButton_Click(object sender, System.Windows.RoutedEventArgs e)
{
  IPort selectedPort = SelectedPort;

  // Port is checked before time, so only the first missing value is reported, and listeners are
  // never called while either one is empty.
  if(selectedPort == null)
  {
    ShowErrorOptions(this, "NEED_SHIP_SELECTION");
    return;
  }

  var time = Time;

  if(time == null)
  {
    ShowErrorOptions(this, "NEED_TIME");
    return;
  }

  // Listeners may set Cancel to keep the dialog open. With no subscribers the confirmation always
  // goes through.
  var data = new CancelEventArgs();

  if(OnConfirm != null)
  {
    OnConfirm(this, data);
  }

  if(!data.Cancel)
  {
    // Setting DialogResult closes a dialog opened with ShowDialog and returns true to the caller.
    // It throws if the window was not shown modally.
    DialogResult = true;
  }
}

/// <summary>
/// Клик на кнопке "Отмена": окно закрывается.
/// </summary>
private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
{
  DialogResult = false;
}

// При изменении порта в диалоговом окне - вывод значения в трассировку.
private void PortEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
{
  var portEdit = sender as PortEdit;
  if(portEdit != null)
  {
    Trace.WriteLine(portEdit.GetValue(BaseEdit.EditValueProperty));
  }
}

// При выборе порта - указываем часовой пояс.
private void PortEdit_PortChanged(object sender, EditValueChangedEventArgs e)
{
  if(sender is PortEdit portEdit)
  {
    // Only a concrete Port updates the time zone. Other IPort values, or a cleared editor, keep
    // the previous offset.
    if(e.NewValue is Port port)
    {
      SetTimeZone(port);
    }
  }
}

// Установка фокуса на какой-нибудь контрол ввода для запуска редактирования
private void UcControl_ContentRendered(object sender, EventArgs e)
{
  // Focus is set once the content has been rendered, so the user can start typing in the
  // start-port editor right away.
  peStartPort.SetFocus();
}

/// <summary>
/// Confirmation event under the name the manager windows use.
/// </summary>
public event FinishEventHandler Finish
{
  add => OnConfirm += value;
  remove => OnConfirm -= value;
}

public IPort Port
{
  get => SelectedPort;
  set => SelectedPort = value;
}

public DateTime? SelectedDate
{
  get => Time;
  set => Time = value;
}

public DateTime? PortTime => Time;

public TimeSpan UtcOffset
{
  get => TimeZone;
  set => TimeZone = value;
}

public bool IsPortEditable
{
  get => PortEditable;
  set => PortEditable = value;
}

private void SetTimeZone(IPort port)
{
  TimeZone = port.UtcOffset;
}

private static void SetLocalization(Window window, string title)
{
  window.Title = title;
}

private static void ShowErrorOptions(Window owner, string messageKey)
{
  MessageBox.Show(owner, messageKey, owner.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
}
}
}
