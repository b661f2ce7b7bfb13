/*
 * Computes flags, visibilities, tooltip text and images for voyage and folder cells from one
 * multi-binding, choosing the rule by the string given as converter parameter. Every branch reads
 * slots with ElementAtOrDefault, so a missing slot reads as null instead of throwing; most
 * branches treat a Voyage or Folder in slot 0 as the rendered item, with a selection collection in
 * slot 1 or 2. Both ConvertBack forms throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Jaldevo.App.Data;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.Converters
{
    public partial class MainFolderNameCellConverter : MarkupExtension, IValueConverter, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string type = parameter as string;
            // True when slot 0 is not a Voyage or slot 1 is not a collection; otherwise true only
            // when more than one item is present and none counts as dated. A non-Voyage item
            // counts as dated, so two voyages without an estimated received time give true, while
            // one with a time, or one stray object, gives false.
            if (string.Equals(type, "multi_voyage_position"))
            {
                var voyage = values.ElementAtOrDefault(0) as Voyage;
                if (voyage != null)
                {
                    var voyages = values.ElementAtOrDefault(1) as IEnumerable<object>;
                    if (voyages != null)
                    {
                        if (voyages.Count() > 1)
                        {
                            var anyDated = voyages.Any(o =>
                            {
                                var item = o as Voyage;
                                if (item == null)
                                    return true;

                                var receivedTime = item.GetEstimatedReceivedAt();
                                return receivedTime != null;
                            });
                            if (anyDated == false)
                                return true;
                        }

                        return false;
                    }
                }

                return true;
            }

            // True for two different Folder instances, false when both slots hold the same
            // instance, and true when either slot is not a Folder.
            if (string.Equals(type, "multi_folder_select"))
            {
                var folder1 = values.ElementAtOrDefault(0) as Folder;
                if (folder1 != null)
                {
                    var folder2 = values.ElementAtOrDefault(1) as Folder;
                    if (folder2 != null)
                    {
                        return !ReferenceEquals(folder1, folder2);
                    }
                }

                return true;
            }

            // Here the collection sits in slot 2, not slot 1; with more than one item the answer
            // is false whatever slot 0 holds, otherwise a voyage is selectable only when it
            // belongs to no voyage group. Folders follow the multi_folder_select rule but default
            // to false.
            if (string.Equals(type, "multi_voyage_select"))
            {
                var voyage1 = values.ElementAtOrDefault(0) as Voyage;
                if (voyage1 != null)
                {
                    var voyages = values.ElementAtOrDefault(2) as IEnumerable<object>;
                    if (voyages != null)
                    {
                        if (voyages.Count() > 1)
                            return false;
                    }

                    return !voyage1.IsInVoyageGroup();
                }

                var folder1 = values.ElementAtOrDefault(0) as Folder;
                if (folder1 != null)
                {
                    var folder2 = values.ElementAtOrDefault(1) as Folder;
                    if (folder2 != null)
                    {
                        return !ReferenceEquals(folder1, folder2);
                    }
                }

                return false;
            }

            // With more than one item in slot 1 the answer depends on the collection alone: true
            // only if every item is a Voyage in a voyage group. Otherwise the voyage in slot 0
            // decides, and no voyage gives false.
            if (string.Equals(type, "multi_voyage_group"))
            {
                var voyage = values.ElementAtOrDefault(0) as Voyage;
                if (voyage != null)
                {
                    var voyages = values.ElementAtOrDefault(1) as IEnumerable<object>;
                    if (voyages != null && voyages.Count() > 1)
                    {
                        return voyages.All(v =>
                        {
                            var item = v as Voyage;
                            if (item == null)
                                return false;

                            return item.IsInVoyageGroup();
                        });
                    }

                    return voyage.IsInVoyageGroup();
                }

                return false;
            }

            // The slot 2 check comes first, so a multi-item selection gives false even when slot 1
            // holds true; otherwise slot 1 is passed through only when slot 0 is a Voyage and slot
            // 1 is a bool.
            if (string.Equals(type, "multi_vg_enable"))
            {
                var voyages = values.ElementAtOrDefault(2) as IEnumerable<object>;
                if (voyages != null && voyages.Count() > 1)
                    return false;

                if (values.ElementAtOrDefault(0) is Voyage)
                {
                    if (values.ElementAtOrDefault(1) is bool)
                    {
                        return (bool) values.ElementAtOrDefault(1);
                    }
                }


                return false;
            }


            if (string.Equals(type, "multi_show_alert"))
            {
                var voyage = values.ElementAtOrDefault(0) as Voyage;
                if (voyage != null)
                {
                    if (voyage.GetVoyageAlertType() != VoyageAlertType.None)
                        return Visibility.Visible;
                    else
                        return Visibility.Collapsed;
                }

                return Visibility.Collapsed;
            }

            // Visible exactly when the voyage has an estimated received time; a missing voyage or
            // a null time collapses the element.
            if (string.Equals(type, "multi_show_no_position"))
            {
                var voyage = values.ElementAtOrDefault(0) as Voyage;
                if (voyage != null)
                {
                    var receivedTime = voyage.GetEstimatedReceivedAt();
                    if (receivedTime != null)
                        return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }

            // A voyage gives fixed-format text built from System and Division; a folder gives its
            // Description, or an empty string when that is null; anything else gives null.
            if (string.Equals(type, "multi_tooltip"))
            {
                var voyage = values.ElementAtOrDefault(0) as Voyage;
                if (voyage != null)
                {
                    return $"시스템: {voyage.System}, 부서: {voyage.Division}";
                }

                var folder = values.ElementAtOrDefault(0) as Folder;
                if (folder == null)
                    return null;
                return folder.Description ?? "";
            }


            // An alert or an estimated received time picks GetResourceImageSource; everything
            // else, including a non-Voyage item, gets the search-position image.
            if (string.Equals(type, "multi_voyage_image"))
            {
                var voyage = values.ElementAtOrDefault(0) as Voyage;
                if (voyage != null)
                {
                    if (voyage.GetVoyageAlertType() != VoyageAlertType.None)
                        return ResourceHelper.GetResourceImageSource();
                    if (voyage.GetEstimatedReceivedAt() != null)
                        return ResourceHelper.GetResourceImageSource();
                }

                return ResourceHelper.GetSearchPositionResourceImageSource();
            }

            // Parameters are compared with ordinal, case-sensitive string.Equals, so an unknown,
            // misspelled or null parameter ends here with null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
