using DevExpress.Xpf.Grid;
using Jaldevo.Nvm.Types;
using Jaldevo.Types;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    /// <summary>
    /// 추정 도착 시간 필드 표시하기 위한 계산 변환기 입니다.
    /// </summary>
    public class DateTimeButtonVisibilityConverter : MarkupExtension, IMultiValueConverter
    {
        #region 변환기

        /// <summary>
        /// 지정된 항차에 대한 항차보고 시작 기항지 출발 시간 편집버튼 보임/숨김 여부를 구합니다.
        /// </summary>
        /// <param name="voyage">항차 관리자에서 선택한 항차 입니다.</param>
        /// <param name="portRotation">항차 관리자의 항차 보고 편집에서 선택한 기항지 입니다.</param>
        /// <returns>보임이면 true, 숨김이면 false를 반환합니다.</returns>
        public static bool IsVisibleDepartureButton(PortRotation portRotation, Voyage voyage)
        {
            // Every lookup below runs before any guard, so portRotation and voyage must be
            // non-null here even when the method ends up returning false.
            PortRotation departurePortItem = VoyageUtilities.GetDepartureVariationPort(voyage, portRotation, false);
            bool isKindDepartureAndArrival = DepartureArrivalVariationResolver.KindDepartureAndArrival(voyage, portRotation);
            bool hasPort = portRotation.Port is not null;
            bool isDeparturePortSet = departurePortItem is not null;
            PortRotation changePortItem = VoyageUtilities.GetDepartureVariationPort(voyage, portRotation, true);
            IPort changePort = changePortItem is null ? null : PortRotationUtilities.GetPort(changePortItem);
            bool isChangePortSet = changePort is not null;

            if (hasPort == false ||
                voyage.IsEveryDayOption() == false)
            {
                return false;
            }

            // A departure variation port whose change port does not resolve to an IPort hides the
            // button.
            if (isDeparturePortSet &&
                isChangePortSet == false)
            {
                return false;
            }

            // When this rotation is not of the departure-and-arrival kind, the rehandle state
            // alone decides, and the speed and date checks below are skipped.
            if (isKindDepartureAndArrival == false)
            {
                return PortRotationManager.IsRehandle(portRotation);
            }

            // Otherwise the button shows only if the departure port has both a speed and a
            // departure date.
            if (departurePortItem is null ||
                PortRotationManager.GetSpeed(departurePortItem).HasValue == false)
            {
                return false;
            }

            return departurePortItem.DepartureDate.HasValue;
        }

        /// <summary>
        /// 지정된 항차에 대한 항차보고 도착 기항지 도착 시간 편집버튼 보임/숨김 여부를 구합니다.
        /// </summary>
        /// <param name="voyage">항차 관리자에서 선택한 항차 입니다.</param>
        /// <param name="portRotation">항차 관리자의 항차 보고 편집에서 선택한 기항지 입니다.</param>
        /// <returns>보임이면 true, 숨김이면 false를 반환합니다.</returns>
        public static bool IsVisibleArrivalButton(PortRotation portRotation, Voyage voyage)
        {
            bool isKindDepartureAndArrival = DepartureArrivalVariationResolver.KindDepartureAndArrival(voyage, portRotation);
            bool hasPort = portRotation.Port is not null;
            PortRotation changePortItem = VoyageUtilities.GetArrivalVariationPort(voyage, portRotation, true);
            IPort changePort = changePortItem is null ? null : PortRotationUtilities.GetPort(changePortItem);
            bool isChangePortSet = changePort is not null;
            bool isEca = PortRotationManager.IsEca(portRotation);

            // This check must stay ahead of the next guard: an ECA rotation on a manually entered
            // voyage is shown even without a port or the every-day option, which the next guard
            // would reject.
            if (isEca &&
                VoyageUtilities.IsManuallyEnterVoyage(voyage))
            {
                return true;
            }

            if (hasPort == false ||
                voyage.IsEveryDayOption() == false ||
                isEca)
            {
                return false;
            }

            // For the departure-and-arrival kind, only this rotation's own arrival date matters.
            if (isKindDepartureAndArrival)
            {
                return portRotation.ArrivalDate.HasValue;
            }

            // Looked up only after the earlier returns, because only this branch needs it.
            PortRotation arrivalPortItem = VoyageUtilities.GetArrivalVariationPort(voyage, portRotation, false);
            if (isChangePortSet == false ||
                arrivalPortItem is null)
            {
                return false;
            }

            return VesselItemManager.IsFullItemDateSet(arrivalPortItem);
        }

        /// <summary>
        /// 그리드 컬럼, 기항지, 항차를 전달받아 도착/출항 일자 편집 버튼의 Visibility를 결정합니다.
        /// </summary>
        /// <param name="values">그리드 컬럼, 기항지, 항차</param>
        /// <param name="targetType">변환 할 타입</param>
        /// <param name="parameter">외부 매개변수</param>
        /// <param name="culture">CultureInfo 타입의 문화권 정보</param>
        /// <returns>결정된 Visibility를 반환합니다.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything other than a GridColumn in the first slot gives Collapsed, so the method
            // does not need a column.
            if (!(values[0] is GridColumn cellInfo))
            {
                return Visibility.Collapsed;
            }

            bool isVisible = false;
            PortRotation portRotation = values[1] as PortRotation;
            if (portRotation is not null)
            {
                Voyage voyage = values[2] as Voyage;
                if (voyage is not null)
                {
                    // string.Equals compares ordinally and case-sensitively. A column matching
                    // neither date field stays Collapsed.
                    if (string.Equals(cellInfo.FieldName, AppConstants.GridColumnNameHashSet[AppConstants.gridColumn_ArrivalDate]))
                    {
                        isVisible = DateTimeButtonVisibilityConverter.IsVisibleArrivalButton(portRotation, voyage);
                    }
                    else if (string.Equals(cellInfo.FieldName, AppConstants.GridColumnNameHashSet[AppConstants.gridColumn_DepartureDate]))
                    {
                        isVisible = DateTimeButtonVisibilityConverter.IsVisibleDepartureButton(portRotation, voyage);
                    }
                }
            }

            return isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// MarkupExtension 클래스가 가지는 추상 메서드로써
        /// 순환참조를 피하고 리소스를 공유하기 위해 Singleton으로 구현합니다.
        /// </summary>
        /// <param name="serviceProvider">IServiceProvider 타입의 서비스 제공자</param>
        /// <returns>자신 클래스(this)를 반환합니다.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// IMultiValueConverter 인터페이스에 대한 추상 메서드를 구현하지만
        /// 사용하지 않음으로 NotImplementedException 예외를 던집니다.
        /// </summary>
        /// <param name="value">변환 할 값</param>
        /// <param name="targetTypes">변환 할 타입</param>
        /// <param name="parameter">외부 매개변수</param>
        /// <param name="culture">CultureInfo 타입의 문화권 정보</param>
        /// <returns>현재는 아무 것도 반환하지 않습니다.</returns>
        /// <exception cref="NotImplementedException">사용하지 않는 메서드로 예외를 던집니다.</exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
