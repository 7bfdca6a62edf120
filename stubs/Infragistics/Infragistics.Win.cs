// Stand-in for the Infragistics.Win grid controls, which no package registry serves. Only the members
// that PrintReady's forms call, built on WinForms' own DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }

    public enum UIElementBorderStyle { Default, None, Solid }

    public enum TextTrimming { Default, None, EllipsisCharacter }

    /// <summary>Colors and font of a grid part; the grid applies BackColor and BorderColor.</summary>
    public class Appearance
    {
        public Color BackColor { get; set; }

        public Color BorderColor { get; set; }

        public TextTrimming TextTrimming { get; set; }

        /// <summary>Font settings, filled from a form's resources.</summary>
        public FontData FontData { get; } = new FontData();

        public string ForceApplyResources { get; set; }
    }

    public class FontData
    {
        public string Name { get; set; }

        public float SizeInPoints { get; set; }
    }

    /// <summary>One choice of a value list: DisplayText is shown, DataValue is stored.</summary>
    public class ValueListItem
    {
        public ValueListItem(object dataValue, string displayText)
        {
            DataValue = dataValue;
            DisplayText = displayText;
        }

        public object DataValue { get; }

        public string DisplayText { get; }
    }

    public class ValueListItemsCollection : List<ValueListItem>
    {
        /// <summary>Adds a choice shown as its own text.</summary>
        public ValueListItem Add(object dataValue)
        {
            return Add(dataValue, Convert.ToString(dataValue));
        }

        public ValueListItem Add(object dataValue, string displayText)
        {
            ValueListItem item = new ValueListItem(dataValue, displayText);
            base.Add(item);
            return item;
        }
    }

    /// <summary>The choices of a drop-down cell.</summary>
    public class ValueList
    {
        public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();
    }

    /// <summary>A value list whose items come from a list's display and value members.</summary>
    public class BindableValueList : ValueList
    {
        public BindableValueList(object dataSource, string dataMember, string displayMember, string valueMember, Control bindingContextControl)
        {
            foreach (object item in (IEnumerable)dataSource)
            {
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
                ValueListItems.Add(properties[valueMember].GetValue(item), Convert.ToString(properties[displayMember].GetValue(item)));
            }
        }
    }
}
