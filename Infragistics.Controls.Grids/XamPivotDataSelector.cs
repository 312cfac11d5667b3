using System;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a UI control that is used to specify the columns, rows, and summaries values in the <see cref="XamPivotGrid"/>.
    /// </summary>
    [TemplateVisualState(Name = "Normal", GroupName = "DataSourceTypeVisualParts")]
    [TemplateVisualState(Name = "FlatDataSource", GroupName = "DataSourceTypeVisualParts")]
    public class XamPivotDataSelector : Control, IPivotViewModel, IPivotStringSetting
    {
        #region Fields
        /// <summary>
        /// Defines underlying field for <see cref="DataSource"/> property.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(IOlapViewModel), typeof(XamPivotDataSelector), new PropertyMetadata(DataSourceChanged));
        private bool _isTemplateApplied;
        private bool _isLayoutUpdated;
        private PivotStringSettings _setting;
        
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initializes new instance of the <see cref="XamPivotDataSelector"/> class.
        /// </summary>                
        public XamPivotDataSelector()
        {
			this.DefaultStyleKey = typeof(XamPivotDataSelector);
            this.LayoutUpdated += new EventHandler(XamPivotDataSelector_LayoutUpdated);
            _setting = new PivotStringSettings();
            // Any failure while setting the watermark is ignored so that the control can still be
            // constructed.
            try
            {
                TrialHelper.SetWatermark(this);
            }
            catch
            {
            }
        }

        #endregion Constructors

        #region Properties

        #region Public Properties
        /// <summary>
        /// Gets or sets an object that represents data of the control.
        /// </summary>
        public IOlapViewModel DataSource
        {
            get { return (IOlapViewModel)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }
        #endregion Public Properties
      
        #endregion Properties

        #region Event Handlers

        #region DataSourceChanged
        /// <summary>
        /// Loads the schema here only after the first layout pass has run. Before that, the
        /// LayoutUpdated handler does the first load, so a value set early is not loaded twice.
        /// </summary>
        private static void DataSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamPivotDataSelector source = obj as XamPivotDataSelector;
            IOlapViewModel olapViewModel = e.NewValue as IOlapViewModel;
            if (source != null)
            {
                source.ChangeVisualState();
                if (olapViewModel != null && source._isLayoutUpdated)
                {
                    olapViewModel.LoadSchemaAsync();
                }
            }
        }
        
        #endregion DataSourceChanged

        #region LayoutUpdated
        private void XamPivotDataSelector_LayoutUpdated(object sender, EventArgs e)
        {
            if (!_isTemplateApplied)
            {
                if (DataSource != null)
                {
                    // Suppresses change notifications on the data source while the template is
                    // applied, so building the template parts does not trigger updates on the view
                    // model.
                    DataSource.ChangesSuppressed = true;
                }
                this.ApplyTemplate();
                if (DataSource != null)
                {
                    DataSource.ChangesSuppressed = false;
                }
            }
            // Detaches after the first pass, so the template and the first schema load run only
            // once per instance even though LayoutUpdated keeps firing.
            this.LayoutUpdated -= new EventHandler(XamPivotDataSelector_LayoutUpdated);
            // Set before the load so any later DataSource change loads its own schema through
            // DataSourceChanged.
            _isLayoutUpdated = true;
            if (DataSource != null)
            {
                DataSource.LoadSchemaAsync();
            }
        }

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Marks the template as applied so the first layout pass does not call ApplyTemplate
            // again.
            _isTemplateApplied = true;
            this.ChangeVisualState();
        }
        #endregion LayoutUpdated

        /// <summary>
        /// Change visual state according to data source type.
        /// </summary>
        protected virtual void ChangeVisualState()
        {
            // With no data source the visual state is left as it was.
            if (DataSource != null)
            {
                string state = "Normal";
                // Resolved by name at run time, so this control needs no compile-time reference to
                // that assembly. When it cannot be loaded, Type.GetType returns null and the state
                // stays Normal.
                string type = "Infragistics.Olap.FlatData.FlatDataSource, DalbeLor.Olap.FlatData.v10.3, Version=10.3.20103.1006, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
                Type t = Type.GetType(type);
                // Subclasses of the flat source type also get the FlatDataSource state.
                if(t != null && t.IsAssignableFrom(DataSource.GetType()))
                {
                    state = "FlatDataSource";
                }
                VisualStateManager.GoToState(this, state, false);
            }
        }
        #endregion Event Handlers

        #region IPivotStringSetting Members

        /// <summary>
        /// Gets or sets the current string setting of the XamPivotDataSelector.
        /// </summary>
        public PivotStringSettings StringSetting
        {
            get { return _setting; }
            set { _setting = value; }
        }

        #endregion IPivotStringSetting Members
    }
}
