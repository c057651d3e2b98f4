/*
 * Plain stand-in for the Telerik chart control (no registry serves it): the types and properties
 * that ChartsView.xaml sets, and no drawing. The series get the chart's binding context, so their
 * bound points can be read.
 */
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Chart
{
    public class RadCartesianChart : View
    {
        public Axis HorizontalAxis { get; set; }
        public Axis VerticalAxis { get; set; }
        public IList<LineSeries> Series { get; } = new List<LineSeries>();

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var series in Series)
                SetInheritedBindingContext(series, BindingContext);
        }
    }

    public class LineSeries : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(LineSeries));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Names of the item properties that give a point's value and category.
        /// </summary>
        public string ValueBinding { get; set; }
        public string CategoryBinding { get; set; }
    }

    public class Axis
    {
    }

    public enum AxisLabelFitMode { None, Rotate, MultiLine }

    public enum TimeInterval { Hour, Day, Week, Month, Year }

    public enum AxisPlotMode { BetweenTicks, OnTicks }

    public class DateTimeContinuousAxis : Axis
    {
        public AxisLabelFitMode LabelFitMode { get; set; }
        public TimeInterval MajorStepUnit { get; set; }
        public AxisPlotMode PlotMode { get; set; }
    }

    public class NumericalAxis : Axis
    {
        public double Maximum { get; set; }
        public double Minimum { get; set; }
    }
}
