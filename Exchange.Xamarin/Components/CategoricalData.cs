/*
 * Pairs a date with a decimal value as one data point.
 */
using System;

namespace Exchange.Xamarin.Components
{
    public class CategoricalData
    {
        public DateTime Date { get; set; }
        public decimal Value { get; set; }
    }
}
