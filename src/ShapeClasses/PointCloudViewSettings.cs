/*
 * Holds the values that a point cloud view's property grid shows. Each setter stores its value and
 * calls Refresh, which searches the view's control tree for the PropertyGrid whose SelectedObject
 * is this instance and redraws it, going through BeginInvoke when called from another thread.
 * GetProperties hides the code and offset rows while their flags are off, and the grid asks again
 * on each refresh, so toggling a flag changes the listed rows. The other descriptor members return
 * the standard reflected answers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELRORO.Views;

namespace BELRORO.ShapeClasses
{
    /// <summary>
    /// What a point cloud view's property grid shows: the point counts of its scenes and the
    /// last picked point. The code of the point and its offset from the shape are listed only
    /// while they apply (a coded point; a point on an alignment with a shape), which the view
    /// switches with the Enable/Disable calls.
    /// </summary>
    public class PointCloudViewSettings : ICustomTypeDescriptor
    {
        /// <summary>
        /// These category names group the rows under two headings in the grid.
        /// </summary>
        private const string CategoryCounts = "Point Cloud";
        private const string CategoryPoint = "Last Point";

        private readonly PointCloudView view;
        /// <summary>
        /// Both flags start false, so a new instance hides the code and offset rows until the view
        /// enables them.
        /// </summary>
        private bool showCode;
        private bool showOffset;

        private long originalPointCount;
        private long selectedPointCount;
        private double pointX;
        private double pointY;
        private double pointZ;
        private Color pointColor = Color.Black;
        private string code = "";
        private double pointOffset = 1e+20;

        public PointCloudViewSettings(PointCloudView view)
        {
            this.view = view;
        }

        [Category(CategoryCounts), DisplayName("Original Points"), ReadOnly(true)]
        public long originalPoints
        {
            get => originalPointCount;
            // Every setter triggers a full grid refresh, so setting X, Y and Z in turn refreshes
            // three times.
            set { originalPointCount = value; Refresh(); }
        }

        [Category(CategoryCounts), DisplayName("Selected Points"), ReadOnly(true)]
        public long selectedPoints
        {
            get => selectedPointCount;
            set { selectedPointCount = value; Refresh(); }
        }

        [Category(CategoryPoint), DisplayName("X"), ReadOnly(true)]
        public double lastPointX
        {
            get => pointX;
            set { pointX = value; Refresh(); }
        }

        [Category(CategoryPoint), DisplayName("Y"), ReadOnly(true)]
        public double lastPointY
        {
            get => pointY;
            set { pointY = value; Refresh(); }
        }

        [Category(CategoryPoint), DisplayName("Z"), ReadOnly(true)]
        public double lastPointZ
        {
            get => pointZ;
            set { pointZ = value; Refresh(); }
        }

        [Category(CategoryPoint), DisplayName("Colour"), ReadOnly(true)]
        public Color lastPointColor
        {
            get => pointColor;
            set { pointColor = value; Refresh(); }
        }

        [Category(CategoryPoint), DisplayName("Code"), ReadOnly(true)]
        public string lastCode
        {
            get => code;
            // A null code is stored as an empty string, so the getter never returns null.
            set { code = value ?? ""; Refresh(); }
        }

        /// <summary>
        /// Offset of the last point from the shape; 1e+20 when it has none.
        /// </summary>
        [Category(CategoryPoint), DisplayName("Shape Offset"), ReadOnly(true)]
        public double lastPointOffset
        {
            get => pointOffset;
            set { pointOffset = value; Refresh(); }
        }

        /// <summary>
        /// The refresh makes the grid query GetProperties again, which now includes the Code row.
        /// </summary>
        public void EnableCodeSetting()
        {
            showCode = true;
            Refresh();
        }

        public void DisableCodeSetting()
        {
            showCode = false;
            Refresh();
        }

        public void EnableOffsetSetting()
        {
            showOffset = true;
            Refresh();
        }

        public void DisableOffsetSetting()
        {
            showOffset = false;
            Refresh();
        }

        /// <summary>
        /// Redraws the view's property grid that shows these settings.
        /// </summary>
        private void Refresh()
        {
            // The grid is searched for again on every call and is never cached.
            PropertyGrid grid = FindGrid(view);
            // When no grid in the view is showing this object, the update is only stored.
            if (grid == null) return;
            if (grid.InvokeRequired)
            {
                // BeginInvoke queues the redraw on the grid's own thread and returns without
                // waiting.
                grid.BeginInvoke((MethodInvoker)grid.Refresh);
            }
            else
            {
                grid.Refresh();
            }
        }

        /// <summary>
        /// Searches depth first and returns the first PropertyGrid whose SelectedObject is this
        /// very instance. A nested child is searched before its later siblings.
        /// </summary>
        private PropertyGrid FindGrid(Control parent)
        {
            if (parent == null) return null;
            foreach (Control child in parent.Controls)
            {
                if (child is PropertyGrid grid && grid.SelectedObject == this) return grid;
                PropertyGrid found = FindGrid(child);
                if (found != null) return found;
            }
            return null;
        }

        #region ICustomTypeDescriptor

        /// <summary>
        /// The properties, less the code and shape offset while they do not apply.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Passing true returns the reflected properties without calling back into this
            // GetProperties, which would otherwise recurse.
            PropertyDescriptorCollection all = TypeDescriptor.GetProperties(this, attributes, true);
            // With all 8 properties, turning off showCode and keeping showOffset drops only
            // lastCode and leaves 7. With both flags off, 6 remain.
            IEnumerable<PropertyDescriptor> shown = all.Cast<PropertyDescriptor>().Where(p =>
                (showCode || p.Name != nameof(lastCode)) && (showOffset || p.Name != nameof(lastPointOffset)));
            return new PropertyDescriptorCollection(shown.ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // A null array applies no attribute filter.
            return GetProperties(null);
        }

        /// <summary>
        /// Like the members below, this returns the default reflected answer, with true so that
        /// this custom descriptor is skipped.
        /// </summary>
        public AttributeCollection GetAttributes() => TypeDescriptor.GetAttributes(this, true);

        public string GetClassName() => TypeDescriptor.GetClassName(this, true);

        public string GetComponentName() => TypeDescriptor.GetComponentName(this, true);

        public TypeConverter GetConverter() => TypeDescriptor.GetConverter(this, true);

        public EventDescriptor GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);

        public PropertyDescriptor GetDefaultProperty() => TypeDescriptor.GetDefaultProperty(this, true);

        public object GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);

        public EventDescriptorCollection GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);

        public EventDescriptorCollection GetEvents() => TypeDescriptor.GetEvents(this, true);

        /// <summary>
        /// Every property belongs to this instance, so the grid reads and writes values on it
        /// directly.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) => this;

        #endregion
    }
}
