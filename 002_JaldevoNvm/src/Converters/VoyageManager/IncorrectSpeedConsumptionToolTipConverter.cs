using Jaldevo.Nvm.Types;
using Jaldevo.Types;
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Converters.VoyageManager
{
    /// <summary>
    /// Shows a two-line warning tooltip when the speed conditions for the bound speed type are
    /// incorrect, and no tooltip otherwise.
    /// </summary>
    public class IncorrectSpeedConsumptionToolTipConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// 선박 구간의 속력 조건이 올바르지 않을 때 표시할 툴팁 문구로 변환합니다.
        /// </summary>
        /// <param name="values">선박 구간, 속력 유형</param>
        /// <param name="targetType">변환 할 타입</param>
        /// <param name="parameter">외부 매개변수</param>
        /// <param name="culture">CultureInfo 타입의 문화권 정보</param>
        /// <returns>속력 조건이 올바르지 않으면 안내 문구를, 그렇지 않으면 null을 반환합니다.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The first value is the section, the second the SpeedType. A wrong type in either
            // slot leads to the null result.
            VesselSection vesselSection = values[0] as VesselSection;

            if (vesselSection != null && values[1] is SpeedType speedType)
            {
                // The two message lines are joined with Environment.NewLine, so the tooltip shows
                // them on separate lines.
                if (VesselSection.IsIncorrectConditions(vesselSection.vesselSpeedSet.GetSpeedConditions(speedType)))
                    return $@"{Messages.IDS_Distance01}" + System.Environment.NewLine +
                        $@"{Messages.IDS_Distance02}";
            }

            // A null tooltip displays nothing, which covers both correct conditions and missing
            // inputs.
            return null;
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
