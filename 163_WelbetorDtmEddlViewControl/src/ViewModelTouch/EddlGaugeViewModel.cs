/*
 * Provides the gauge chart. EddlGaugeViewModel creates a DisplayGaugeViewModel from the chart's DD
 * information and exposes it as both Display and DisplayGauge. DisplayGaugeViewModel.Create turns
 * each chart source into a DisplayGaugeSourceViewModel and attaches the items of limit-line
 * sources to every other source. It then asks DisplayGaugeFactory for the gauge that receives the
 * non-limit sources. Activation, refresh and axis updates are forwarded to the gauge or to each
 * source, and Upload passes one timestamp to every item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;
using System.Collections.ObjectModel;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
	public class EddlGaugeViewModel : EddlChartViewModelBase
    {	

		DisplayGaugeViewModel displayGauge;

		public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
			EddlGaugeViewModel eddlGauge = new EddlGaugeViewModel();
			eddlGauge.BaseItem = _item;              
            
			return eddlGauge;
        }

		/// <summary>
		/// Display and DisplayGauge return the same object, and the setter raises change
		/// notifications for both names.
		/// </summary>
		public override DisplayChartViewModelBase Display { get { return DisplayGauge; } }
		public DisplayGaugeViewModel DisplayGauge
		{
			get { return displayGauge; }
			set 
			{ 
				displayGauge = value; 
				RaiseDisplayChanged(); 
			}
		}

		private void RaiseDisplayChanged()
		{
			OnPropertyChanged(@"Display");
			OnPropertyChanged(@"DisplayGauge");
		}

		/// <summary>
		/// On success IsLoaded is set and keyword parameters are located on the main frame, which
		/// must implement IWpfUiBaseFunction. On failure DisplayGauge becomes null, which also
		/// raises both notifications.
		/// </summary>
		protected override void CreateDisplayChart()
		{
			var viewModel = new DisplayGaugeViewModel();          
			if (viewModel.Create(chartDDInfo))
			{
				DisplayGauge = viewModel;
				IsLoaded = true;
				((IWpfUiBaseFunction)this.MainFrame).LocatedKeyWordParameter(false);
				RaiseDisplayChanged();					
			}
			else
			{
				DisplayGauge = null;
			}
		}

	}


    public class DisplayGaugeViewModel : DisplayChartViewModelBase
    {
		DisplayGaugeFactory gaugeFactory = new DisplayGaugeFactory();

        DisplayGauge displayGauge;
        public DisplayGauge DisplayGauge 
        { 
			get { return displayGauge; } 
            set 
            { 
                displayGauge = value;
                RaisePropertyChanged(@"DisplayGauge");
            } 
        }

        public DisplayGaugeFactory GaugeFactory
        { 
			get { return gaugeFactory; } 
			set { gaugeFactory = value;  } 
        }

        public List<DisplayGaugeSourceViewModel> Sources { get; private set; }

		/// <summary>
		/// Null until Create has run.
		/// </summary>
		public override List<ISource> ActiveSources
		{
			get
			{
				return Sources == null ? null : Sources.Select(src => src.SourceInfo.Source).ToList();
			}
		}

		/// <summary>
		/// Items without an EddlVariable are skipped, and a new list is built on each read.
		/// </summary>
		public override List<EddlVariableViewModelBase> Variables
		{
			get
			{
				var result = new List<EddlVariableViewModelBase>();
				if (Sources != null && Sources.Count > 0)
				{
					foreach (var src in Sources)
					{
                        if ((src != null) && (src.Items != null) && (src.Items.Count > 0))
						{
							foreach (var item in src.Items)
							{
								if (item.EddlVariable != null)
								{
									result.Add((EddlVariableViewModelBase)item.EddlVariable);
								}
							}
						}
					}
				}

				return result;
			}

		}

		/// <summary>
		/// One color set shared by every source view model this gauge creates.
		/// </summary>
		private PriorityDisplayColors priorityColorsInstance = new PriorityDisplayColors();


        /// <summary>
        /// Sources that fail their own Create are dropped. Sources keeps the limit-line sources
        /// too, so Variables, UpdateAxes and Upload include them, while only non-limit sources
        /// reach the gauge.
        /// </summary>
        public override bool Create(ChartDDInfo chartddInfo)
        {
            ChartInfo = chartddInfo;
            Sources = new List<DisplayGaugeSourceViewModel>();
			List<DisplayGaugeItemViewModel> limitLineItems = new List<DisplayGaugeItemViewModel>();
			List<DisplayGaugeSource> displaySources = new List<DisplayGaugeSource>();
			foreach (var src in chartddInfo.Sources)
            {
				var viewModel = new DisplayGaugeSourceViewModel() { PriorityColors = priorityColorsInstance };
                if (viewModel.Create(src, chartddInfo))
                {
                    Sources.Add(viewModel);
					if (viewModel.IsLimitLineSource)
					{
						limitLineItems.AddRange(viewModel.Items);
					}
					else
					{
						displaySources.Add(viewModel.DisplaySource);
					}
                    
                }
            }
			// Each limit-line item is added to every display source; two display sources and three
			// limit items give six AddGaugeItem calls.
			foreach (var dSrc in displaySources)
			{
				foreach (var item in limitLineItems)
				{
					dSrc.AddGaugeItem(item.DisplayItem);
				}
			}
            
			DisplayGauge = GaugeFactory.Create(chartddInfo);
			if (DisplayGauge != null)
			{
				DisplayGauge.Sources = new ObservableCollection<DisplayGaugeSource>(displaySources);
			}

            // Success depends only on the factory producing a gauge, so a chart with no usable
            // sources can still succeed.
            return DisplayGauge != null;
        }

		public override void OnActive()
		{
			if (DisplayGauge != null)
			{
				DisplayGauge.OnActive();
			}
		}

		public override void OnDeactive()
		{
			if (DisplayGauge != null)
			{
				DisplayGauge.OnDeactive();
			}
		}

		public override void RefreshUI()
		{
			if (DisplayGauge != null)
			{
				DisplayGauge.OnRefresh();
			}
		}

		public override void UpdateAxes()
        {
            if (Sources != null && Sources.Count > 0)
            {
                foreach (DisplayGaugeSourceViewModel src in Sources)
                {
                    src.UpdateAxes();
                }
            }
        }

        /// <summary>
        /// Every item of every source receives the same time; null sources and sources without
        /// items are skipped.
        /// </summary>
        public override void Upload(System.DateTime time)
        {
            if (Sources != null && Sources.Count > 0)
            {
                foreach (var src in Sources)
                {
                    if ((src != null) && (src.Items != null) && (src.Items.Count > 0))
                    {
                        foreach (var item in src.Items)
                        {
                            item.Upload(time);
                        }
                    }
                }
            }
        }


    }
}
