using Jaldevo.Nvm.Types;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    /// <summary>
    /// Shows the routing cell for a rotation that has at least one routing point.
    /// </summary>
    public class RoutingPointCellVisibilityConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// 항차보고 화면에서 라우팅 컬럼과 입력한 라우팅 지점의 노출 여부를 변환 합니다.
        /// </summary>
        /// <param name="values">항차, 기항지</param>
        /// <param name="targetType">변환 할 타입</param>
        /// <param name="parameter">외부 매개변수</param>
        /// <param name="culture">CultureInfo 타입의 문화권 정보</param>
        /// <returns>라우팅 지점 갯수가 0개가 아닐 경우 보임(Visible),
        /// 그러지 않는 경우 숨김(Collapsed)</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The voyage is only a presence check. With no voyage bound, the cell stays Collapsed
            // whatever the rotation holds.
            Voyage voyage = values[0] as Voyage;
            if (voyage is not null)
            {
                PortRotation portRotation = values[1] as PortRotation;
                if (portRotation is not null)
                {
                    // RoutingPoints is read without a null check, so a bound rotation must always
                    // have this collection. An empty collection gives Collapsed.
                    if (portRotation.RoutingPoints.Count > 0)
                    {
                        return Visibility.Visible;
                    }
                }
            }

            return Visibility.Collapsed;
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
    }
}
