/*
 * Drives a live WPF diagram of a heat-pump system: one outdoor unit with two compressors, two
 * fans, solenoid valves and two expansion valves, plus up to three indoor units, all updated from
 * events on the base class. The constructor subscribes one handler per event and Unloaded removes
 * them, while Loaded collapses the branches the chosen figure lacks, hides the indoor units and
 * copies min/max ranges into InfoBox elements. Each handler moves to the UI thread with
 * Dispatcher.Invoke and then swaps valve icons, sets pipeline colours and flow directions, or
 * stops lines. The oduRunmode field, written only by OduRunMode, is the state most handlers test,
 * together with base-class values such as compressor speeds, valve texts and EXV openings.
 * INVRunSttaus is the hub: it either starts the main lines for Cool or Hot and re-applies the
 * indoor EXV, SV6 and EXV B handlers, or stops every animated line at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using util;
using dal;
using model;
using log4net;
using frontend.Properties;

namespace frontend.Controll.SystemDiagram.V6.heat
{
	public partial class V6_HeatSysDiagram4_5 : SystemDiagramBaseV6
	{
		/// <summary>
		/// Each fan has its own storyboard slot. FanSpeedControl receives the slot by ref, sets it
		/// to null when the fan stops and puts a new Storyboard in it when the fan starts again, so
		/// a field holds the animation currently attached to one fan image.
		/// </summary>
		private Storyboard storyboardOduFan1 = null;
		private Storyboard storyboardOduFan2 = null;
		private Storyboard storyboardIduFan1 = null;
		private Storyboard storyboardIduFan2 = null;
		private Storyboard storyboardIduFan3 = null;
		/// <summary>
		/// These four brushes are shared by every line that uses them, so changing the Color of one
		/// brush object at runtime would recolour all of those lines at once. colorOff is applied
		/// only to the static Stroke lines of groups 5 and 6; animated pipelines are stopped rather
		/// than greyed.
		/// </summary>
		private SolidColorBrush colorOff = new SolidColorBrush(System.Windows.Media.Color.FromRgb(184, 184, 184));
		private SolidColorBrush colorCool = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 145, 215));
		private SolidColorBrush colorHeat_Deep = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 106, 0));
		private SolidColorBrush colorHeat_Shallow = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 196, 0));
		/// <summary>
		/// The singleton is used only in Loaded, where it supplies the min/max ranges for the
		/// InfoBox elements.
		/// </summary>
		private SystemParameter_DAL systemParameter_DAL = SystemParameter_DAL.Instance;

		/// <summary>
		/// These public flags are read once, in Loaded. Setting more than one combines their
		/// effects; for example, isFigure4 together with isFigure9 collapses both the SV7 and the
		/// EXV B branches, which is the same result as isFigure8.
		/// </summary>
		public bool isFigure4;
		public bool isFigure8;
		public bool isFigure9;

		//当前模式
		private SystemDiagramRunmode oduRunmode = SystemDiagramRunmode.关机;

		/// <summary>
		/// Handlers are subscribed here, once per instance, and removed again in Unloaded.
		/// </summary>
		public V6_HeatSysDiagram4_5()
		{
			// InitializeComponent creates the named elements, so it must run before any line below
			// touches them. Setting DataContext to this instance makes bindings in the markup
			// resolve against this control's own properties.
			InitializeComponent();
			this.DataContext = this;
			// Loaded does not subscribe the diagram events again, so a control that has been
			// unloaded and is then loaded again gets no further updates from them.
			this.Loaded += V6_HeatSysDiagram4_5_Loaded;
			this.Unloaded += V6_HeatSysDiagram4_5_Unloaded;

			// The events may be raised off the UI thread, so every handler below marshals its work
			// through Dispatcher.Invoke, which blocks the caller until the UI thread has run it.
			OduRunEvent += V6_HeatSysDiagram4_5_OduRun;
			OduFanSpeed1Event += V6_HeatSysDiagram4_5_OduFanSpeed1;
			OduFanSpeed2Event += V6_HeatSysDiagram4_5_OduFanSpeed2;
			Odu_CompressorSpeed1Event += V6_HeatSysDiagram4_5_Odu_CompressorSpeed1;
			Odu_CompressorSpeed2Event += V6_HeatSysDiagram4_5_Odu_CompressorSpeed2;
			OduSv4Event += V6_HeatSysDiagram4_5_OduSv4;
			OduSv5Event += V6_HeatSysDiagram4_5_OduSv5;
			OduSv6Event += V6_HeatSysDiagram4_5_OduSv6;
			OduSv8AEvent += V6_HeatSysDiagram4_5_OduSv8A;
			OduSv8BEvent += V6_HeatSysDiagram4_5_OduSv8B;
			OduSv9Event += V6_HeatSysDiagram4_5_OduSv9;
			OduHPSEvent += V6_HeatSysDiagram4_5_OduHPS;
			OduExvBEvent += V6_HeatSysDiagram4_5_OduExvB;
			OduExvCEvent += V6_HeatSysDiagram4_5_OduExvC;

			// The indoor events come in three numbered sets, and each set drives only the elements
			// with the same suffix, for example IduExv2Event affects pipeline1_5, pipeline2_12 and
			// pipeline2_13.
			IduFanSpeed1Event += V6_HeatSysDiagram4_5_IduFanSpeed1;
			IduFanSpeed2Event += V6_HeatSysDiagram4_5_IduFanSpeed2;
			IduFanSpeed3Event += V6_HeatSysDiagram4_5_IduFanSpeed3;
			IduRun1Event += V6_HeatSysDiagram4_5_IduRun1;
			IduRun2Event += V6_HeatSysDiagram4_5_IduRun2;
			IduRun3Event += V6_HeatSysDiagram4_5_IduRun3;
			IduExv1Event += V6_HeatSysDiagram4_5_IduExv1;
			IduExv2Event += V6_HeatSysDiagram4_5_IduExv2;
			IduExv3Event += V6_HeatSysDiagram4_5_IduExv3;
			// The existence events are the only way an indoor unit becomes visible after Loaded
			// has hidden it. They either show the unit or collapse it.
			Idu1IsExistEvent += V6_HeatSysDiagram4_5_Idu1IsExist;
			Idu2IsExistEvent += V6_HeatSysDiagram4_5_Idu2IsExist;
			Idu3IsExistEvent += V6_HeatSysDiagram4_5_Idu3IsExist;
		}

		#region Event
		/// <summary>
		/// The figure flags are read only here, so they must be set before the control is loaded.
		/// Changing them later has no effect on the layout.
		/// </summary>
		private void V6_HeatSysDiagram4_5_Loaded(object sender, RoutedEventArgs e)
		{
			// Figures 4 and 8 both drop the SV7 branch. Figures 8 and 9 both drop the EXV B
			// branch. Figure 8 drops both.
			if (isFigure4)
			{
				this.pipeline7_1.Visibility = System.Windows.Visibility.Collapsed;
				this.pipeline7_2.Visibility = System.Windows.Visibility.Collapsed;
				this.pipeline7_3.Visibility = System.Windows.Visibility.Collapsed;
				this.pipeline7_4.Visibility = System.Windows.Visibility.Collapsed;
				this.img_odu_SV7.Visibility = System.Windows.Visibility.Collapsed;
				this.infoBox_Odu_SV7.Visibility = System.Windows.Visibility.Collapsed;
			}
			if (isFigure8)
			{
				// Figure 8 repeats the figure 4 list, so it collapses the SV7 branch even when
				// isFigure4 is false.
				this.pipeline7_1.Visibility = System.Windows.Visibility.Collapsed;
				this.pipeline7_2.Visibility = System.Windows.Visibility.Collapsed;
				this.pipeline7_3.Visibility = System.Windows.Visibility.Collapsed;
				this.pipeline7_4.Visibility = System.Windows.Visibility.Collapsed;
				this.img_odu_SV7.Visibility = System.Windows.Visibility.Collapsed;
				this.infoBox_Odu_SV7.Visibility = System.Windows.Visibility.Collapsed;
				//----------------------------------
				this.pipeline2_24.Visibility = System.Windows.Visibility.Collapsed;
				this.pipeline2_25.Visibility = System.Windows.Visibility.Collapsed;
				this.pipeline2_26.Visibility = System.Windows.Visibility.Collapsed;
				this.pipeline2_27.Visibility = System.Windows.Visibility.Collapsed;
				this.img_idu_ExvB.Visibility = System.Windows.Visibility.Collapsed;
				this.OduDeviceElectronicExpansion2.Visibility = System.Windows.Visibility.Collapsed;
			}
			if (isFigure9)
			{
				// Collapsed elements are not rendered. OduExvB and INVRunSttaus still set colours
				// on pipeline2_24 to pipeline2_27, but for figures 8 and 9 those changes are never
				// seen.
				this.pipeline2_24.Visibility = System.Windows.Visibility.Collapsed;
				this.pipeline2_25.Visibility = System.Windows.Visibility.Collapsed;
				this.pipeline2_26.Visibility = System.Windows.Visibility.Collapsed;
				this.pipeline2_27.Visibility = System.Windows.Visibility.Collapsed;
				this.img_idu_ExvB.Visibility = System.Windows.Visibility.Collapsed;
				this.OduDeviceElectronicExpansion2.Visibility = System.Windows.Visibility.Collapsed;
			}

			//室内机默认隐藏
			this.img_idu_EXV_1.Visibility = System.Windows.Visibility.Hidden;
			// Hidden keeps the unit's layout space reserved until an existence event arrives.
			// Idu1IsExist then either shows these same fifteen elements or collapses them.
			this.Exv_1.Visibility = System.Windows.Visibility.Hidden;
			this.img_idu_T1_1.Visibility = System.Windows.Visibility.Hidden;
			this.IduT1Temperature_1.Visibility = System.Windows.Visibility.Hidden;
			this.img_odu_T2_1.Visibility = System.Windows.Visibility.Hidden;
			this.IduT2Temperature_1.Visibility = System.Windows.Visibility.Hidden;
			this.img_idu_T2B_1.Visibility = System.Windows.Visibility.Hidden;
			this.IduT2bTemperature_1.Visibility = System.Windows.Visibility.Hidden;
			this.img_idu1.Visibility = System.Windows.Visibility.Hidden;
			this.img_idu_fan1Base.Visibility = System.Windows.Visibility.Hidden;
			this.img_idu_fan1.Visibility = System.Windows.Visibility.Hidden;
			this.idu1_title.Visibility = System.Windows.Visibility.Hidden;
			this.pipeline2_10.Visibility = System.Windows.Visibility.Hidden;
			this.pipeline2_11.Visibility = System.Windows.Visibility.Hidden;
			this.pipeline1_4.Visibility = System.Windows.Visibility.Hidden;

			// Unit 2's elements are hidden in the same way and are later controlled by
			// Idu2IsExist.
			this.img_idu_EXV_2.Visibility = System.Windows.Visibility.Hidden;
			this.Exv_2.Visibility = System.Windows.Visibility.Hidden;
			this.img_idu_T1_2.Visibility = System.Windows.Visibility.Hidden;
			this.IduT1Temperature_2.Visibility = System.Windows.Visibility.Hidden;
			this.img_odu_T2_2.Visibility = System.Windows.Visibility.Hidden;
			this.IduT2Temperature_2.Visibility = System.Windows.Visibility.Hidden;
			this.img_idu_T2B_2.Visibility = System.Windows.Visibility.Hidden;
			this.IduT2bTemperature_2.Visibility = System.Windows.Visibility.Hidden;
			this.img_idu2.Visibility = System.Windows.Visibility.Hidden;
			this.img_idu_fan2Base.Visibility = System.Windows.Visibility.Hidden;
			this.img_idu_fan2.Visibility = System.Windows.Visibility.Hidden;
			this.idu2_title.Visibility = System.Windows.Visibility.Hidden;
			this.pipeline2_12.Visibility = System.Windows.Visibility.Hidden;
			this.pipeline2_13.Visibility = System.Windows.Visibility.Hidden;
			this.pipeline1_5.Visibility = System.Windows.Visibility.Hidden;

			// Unit 3's elements are hidden in the same way and are later controlled by
			// Idu3IsExist.
			this.img_idu_EXV_3.Visibility = System.Windows.Visibility.Hidden;
			this.Exv_3.Visibility = System.Windows.Visibility.Hidden;
			this.img_idu_T1_3.Visibility = System.Windows.Visibility.Hidden;
			this.IduT1Temperature_3.Visibility = System.Windows.Visibility.Hidden;
			this.img_odu_T2_3.Visibility = System.Windows.Visibility.Hidden;
			this.IduT2Temperature_3.Visibility = System.Windows.Visibility.Hidden;
			this.img_idu_T2B_3.Visibility = System.Windows.Visibility.Hidden;
			this.IduT2bTemperature_3.Visibility = System.Windows.Visibility.Hidden;
			this.img_idu3.Visibility = System.Windows.Visibility.Hidden;
			this.img_idu_fan3Base.Visibility = System.Windows.Visibility.Hidden;
			this.img_idu_fan3.Visibility = System.Windows.Visibility.Hidden;
			this.idu3_title.Visibility = System.Windows.Visibility.Hidden;
			this.pipeline2_14.Visibility = System.Windows.Visibility.Hidden;
			this.pipeline2_15.Visibility = System.Windows.Visibility.Hidden;
			this.pipeline1_6.Visibility = System.Windows.Visibility.Hidden;

			//最大值最小值
			try
			{
				// Both lists are fetched before the scan starts. If either query throws, the empty
				// catch below swallows the exception, and every InfoBox keeps whatever MaxValue
				// and MinValue it already had.
				var oduParams = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ODU, false);
				var iduParams = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.IDU, false);
				// Only direct children of layout are scanned. An InfoBox nested inside another
				// panel gets no range.
				foreach (UIElement element in layout.Children)
				{
					// The type test is exact, so a subclass of InfoBox is skipped.
					if (element.GetType() == typeof(InfoBox))
					{
						// The as cast cannot give null here, because the exact type test above has
						// already matched InfoBox.
						var infoBox = element as InfoBox;
						var name = infoBox.Name;
						// The two lookups match in opposite directions. Outdoor entries match when
						// their Fields text contains the box name. Indoor entries match when the
						// box name contains their Fields text, so one indoor entry can serve the
						// numbered boxes of all three units. The first match wins, and outdoor
						// entries are always tried first.
						var filed = oduParams.FirstOrDefault(f => f.Fields.Contains(name));
						// Example: if no outdoor entry contains the box name, an indoor entry
						// whose Fields is "Abc" matches boxes named "Abc_1", "Abc_2" and "Abc_3".
						// A null Fields makes Contains throw, which ends the whole loop in the
						// catch, so later boxes get no range.
						if (filed == null)
						{
							filed = iduParams.FirstOrDefault(f => name.Contains(f.Fields));
						}
						if (filed != null)
						{
							// Only the two range properties are copied. The box's displayed value
							// is left unchanged.
							infoBox.MaxValue = filed.MaxValue;
							infoBox.MinValue = filed.MinValue;
						}
					}
				}
			}
			catch (Exception)
			{ }
		}

		/// <summary>
		/// This undoes the constructor's subscriptions so the base class's events no longer reach a
		/// control that has been unloaded.
		/// </summary>
		private void V6_HeatSysDiagram4_5_Unloaded(object sender, RoutedEventArgs e)
		{
			// Each removal mirrors one subscription in the constructor. If a handler were added
			// there without a matching line here, it would keep running after the control is
			// unloaded.
			OduRunEvent -= V6_HeatSysDiagram4_5_OduRun;
			OduFanSpeed1Event -= V6_HeatSysDiagram4_5_OduFanSpeed1;
			OduFanSpeed2Event -= V6_HeatSysDiagram4_5_OduFanSpeed2;
			Odu_CompressorSpeed1Event -= V6_HeatSysDiagram4_5_Odu_CompressorSpeed1;
			Odu_CompressorSpeed2Event -= V6_HeatSysDiagram4_5_Odu_CompressorSpeed2;
			OduSv4Event -= V6_HeatSysDiagram4_5_OduSv4;
			OduSv5Event -= V6_HeatSysDiagram4_5_OduSv5;
			OduSv6Event -= V6_HeatSysDiagram4_5_OduSv6;
			OduSv8AEvent -= V6_HeatSysDiagram4_5_OduSv8A;
			OduSv8BEvent -= V6_HeatSysDiagram4_5_OduSv8B;
			OduSv9Event -= V6_HeatSysDiagram4_5_OduSv9;
			OduHPSEvent -= V6_HeatSysDiagram4_5_OduHPS;
			OduExvBEvent -= V6_HeatSysDiagram4_5_OduExvB;
			OduExvCEvent -= V6_HeatSysDiagram4_5_OduExvC;

			// The indoor removals mirror the indoor subscriptions one for one, including the three
			// existence events.
			IduFanSpeed1Event -= V6_HeatSysDiagram4_5_IduFanSpeed1;
			IduFanSpeed2Event -= V6_HeatSysDiagram4_5_IduFanSpeed2;
			IduFanSpeed3Event -= V6_HeatSysDiagram4_5_IduFanSpeed3;
			IduRun1Event -= V6_HeatSysDiagram4_5_IduRun1;
			IduRun2Event -= V6_HeatSysDiagram4_5_IduRun2;
			IduRun3Event -= V6_HeatSysDiagram4_5_IduRun3;
			IduExv1Event -= V6_HeatSysDiagram4_5_IduExv1;
			IduExv2Event -= V6_HeatSysDiagram4_5_IduExv2;
			IduExv3Event -= V6_HeatSysDiagram4_5_IduExv3;
			Idu1IsExistEvent -= V6_HeatSysDiagram4_5_Idu1IsExist;
			Idu2IsExistEvent -= V6_HeatSysDiagram4_5_Idu2IsExist;
			Idu3IsExistEvent -= V6_HeatSysDiagram4_5_Idu3IsExist;
		}
		#endregion

		#region 室外机
		//室外机机组状态
		private void V6_HeatSysDiagram4_5_OduRun(SystemDiagramRunmode mode)
		{
			// OduRunMode writes oduRunmode inside this dispatched call, so it always happens on
			// the UI thread. OduExvB and OduExvC, however, read that field before they dispatch,
			// on whatever thread raised their event.
			this.Dispatcher.Invoke(() =>
			{
				//关机-制冷-制热
				OduRunMode(mode, this.img_odu_evap);
			});
		}
		//室外风扇1
		private void V6_HeatSysDiagram4_5_OduFanSpeed1(int fanSpeed)
		{
			this.Dispatcher.Invoke(() =>
			{
				// The raw outdoor fan value is scaled by 0.14 before it becomes the animation
				// speed ratio, e.g. 500 becomes 70. Convert.ToInt32 rounds halves to even, so 25
				// gives 3.5, which becomes 4. Any value below 4 gives 0, which stops the fan.
				int speed = Convert.ToInt32(0.14 * fanSpeed);
				// The fan follows Odu_RunMode, the base-class property, not the local oduRunmode
				// field.
				FanSpeedControl(ref storyboardOduFan1, this.img_odu_fan1, Odu_RunMode, speed);
			});
		}
		//室外风扇2
		private void V6_HeatSysDiagram4_5_OduFanSpeed2(int fanSpeed)
		{
			// Outdoor fan 2 follows the same path as fan 1 and uses its own storyboard slot.
			this.Dispatcher.Invoke(() =>
			{
				// The same 0.14 scaling applies as for fan 1. For example, a raw value of 300
				// gives 42.
				int speed = Convert.ToInt32(0.14 * fanSpeed);
				FanSpeedControl(ref storyboardOduFan2, this.img_odu_fan2, Odu_RunMode, speed);
			});
		}
		//室外压缩机1
		private void V6_HeatSysDiagram4_5_Odu_CompressorSpeed1(int speed)
		{
			// Both compressor handlers dispatch synchronously, so the bar height and the line
			// state have already been updated when the event call returns.
			this.Dispatcher.Invoke(() =>
			{
				// The bar height grows linearly with compressor speed, e.g. speed 100 gives a
				// height of 48.67. A negative speed would give a negative height.
				this.odu_compressor1Bakckground.Height = 0.4867 * speed;
				// Both compressors call INVRunSttaus with their own speed and the other
				// compressor's last speed, so the main lines stop only when both are at 0.
				INVRunSttaus(speed > 0 || Odu_CompressorSpeed2 > 0);
			});
		}
		//室外压缩机2
		private void V6_HeatSysDiagram4_5_Odu_CompressorSpeed2(int speed)
		{
			// Compressor 2 mirrors compressor 1, but it uses its own bar and checks compressor 1's
			// stored speed.
			this.Dispatcher.Invoke(() =>
			{
				// With the 0.4867 factor, a speed of 200 gives a bar height of 97.34.
				this.odu_compressor2Bakckground.Height = 0.4867 * speed;
				INVRunSttaus(speed > 0 || Odu_CompressorSpeed1 > 0);
			});
		}
		//SV4 ON主图显示V066，OFF显示V065图片
		private void V6_HeatSysDiagram4_5_OduSv4(bool on)
		{
			// SV4 is the only handler that lights the group 5 lines. INVRunSttaus greys them when
			// the unit stops but does not light them again on restart, so they stay grey until the
			// next SV4 event.
			this.Dispatcher.Invoke(() =>
			{
				if (on)
				{
					// If SV4 reports on while the unit is off, or while both compressors are at 0,
					// only the icon changes. The strokes keep their previous colours.
					this.img_odu_SV4.Source = Properties.Resources.Solenoid_valve4_on.BitmapToBitmapSource();
					// Flow on the SV4 branch is drawn only while the unit is in a run mode and at
					// least one compressor is turning. Turning SV4 off always greys the branch,
					// whatever the mode.
					if (oduRunmode != SystemDiagramRunmode.关机 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
					{
						// Group 5 has static lines, so they are recoloured through Stroke, and
						// pipeline5_3 is an image whose bitmap is swapped instead.
						this.pipeline5_1.Stroke = this.colorHeat_Deep;
						this.pipeline5_2.Stroke = this.colorHeat_Deep;
						this.pipeline5_4.Stroke = this.colorHeat_Shallow;
						this.pipeline5_3.Source = Properties.Resources.capillary2_on.BitmapToBitmapSource();
					}
				}
				else
				{
					// The off path greys the branch and restores the off capillary image whatever
					// the mode or the compressor speeds.
					this.img_odu_SV4.Source = Properties.Resources.Solenoid_valve4_off.BitmapToBitmapSource();
					this.pipeline5_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
					this.pipeline5_1.Stroke = this.colorOff;
					this.pipeline5_2.Stroke = this.colorOff;
					this.pipeline5_4.Stroke = this.colorOff;
				}
			});
		}
		//SV5:ON主图显示V077,OFF显示V076图片
		private void V6_HeatSysDiagram4_5_OduSv5(bool on)
		{
			this.Dispatcher.Invoke(() =>
			{
				if (on)
				{
					// The threshold is strict. For example, with the unit in a run mode, an EXV C
					// opening of 18 lights pipeline2_18 but 17 does not. When the test fails,
					// pipeline2_18 is neither started nor stopped here.
					this.img_odu_SV5.Source = Properties.Resources.Solenoid_valve1_on.BitmapToBitmapSource();
					//ON状态下，EXVC开度大于17显示 2_18颜色
					if (oduRunmode != SystemDiagramRunmode.关机)
					{
						// Odu_ExvC is the last stored opening. A later EXV C event re-evaluates
						// pipeline2_18 together with the rest of its group.
						if (Odu_ExvC > 17)
						{
							this.pipeline2_18.SetColor = colorHeat_Shallow;
							this.pipeline2_18.Direction = OrientationEnum.Reverse;
						}
					}
				}
				else
				{
					// Turning SV5 off stops pipeline2_18 in every mode, including while the unit
					// is off.
					this.img_odu_SV5.Source = Properties.Resources.Solenoid_valve1_off.BitmapToBitmapSource();
					this.pipeline2_18.Stop();
				}
			});
		}
		//SV6 ON主图显示V054，OFF显示V053图片
		private void V6_HeatSysDiagram4_5_OduSv6(bool on)
		{
			this.Dispatcher.Invoke(() =>
			{
				//压缩机运行时保持ON
				if (on && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
				{
					this.img_odu_SV6.Source = Properties.Resources.Solenoid_valve2_on.BitmapToBitmapSource();
					//制冷时显示SV6管路
					if (oduRunmode == SystemDiagramRunmode.制冷)
					{
						this.pipeline2_28.SetColor = colorHeat_Shallow;
						this.pipeline2_28.Direction = OrientationEnum.Reverse;
						this.pipeline2_29.SetColor = colorHeat_Shallow;
						this.pipeline2_29.Direction = OrientationEnum.Reverse;
						this.pipeline2_30.SetColor = colorHeat_Shallow;
						this.pipeline2_30.Direction = OrientationEnum.Reverse;
					}
				}
				else
				{
					// INVRunSttaus calls this handler with the current SV6 text each time flow
					// starts, so this branch also runs when flow starts while SV6 is off.
					this.img_odu_SV6.Source = Properties.Resources.Solenoid_valve2_off.BitmapToBitmapSource();
					this.pipeline2_28.Stop();
					this.pipeline2_29.Stop();
					this.pipeline2_30.Stop();
				}
			});
		}
		//SV8A ON主图显示v071，OFF显示v070图片
		private void V6_HeatSysDiagram4_5_OduSv8A(bool on)
		{
			this.Dispatcher.Invoke(() =>
			{
				if (on)
				{
					// SV8A changes only its icon here. Its effect on pipeline2_20 to pipeline2_23
					// and pipeline2_36 is applied by OduExvC, which reads Odu_Sv8A, so those lines
					// change only on the next EXV C update.
					this.img_odu_SV8A.Source = Properties.Resources.Solenoid_valve3_on.BitmapToBitmapSource();
				}
				else
				{
					this.img_odu_SV8A.Source = Properties.Resources.Solenoid_valve3_off.BitmapToBitmapSource();
				}
			});
		}
		//SV8B ON主图显示v071，off显示v070图片
		private void V6_HeatSysDiagram4_5_OduSv8B(bool on)
		{
			this.Dispatcher.Invoke(() =>
			{
				if (on)
				{
					// Unlike SV5, there is no run-mode test here, so with SV8B on and EXV C above
					// 17 these lines are coloured even while the unit is off.
					this.img_odu_SV8B.Source = Properties.Resources.Solenoid_valve3_on.BitmapToBitmapSource();
					//ON 时，EXVC开度大于17 显示颜色 2_37
					if (Odu_ExvC > 17)
					{
						this.pipeline2_37.SetColor = colorHeat_Shallow;
						this.pipeline2_37.Direction = OrientationEnum.Reverse;
						// pipeline2_38 gets only a colour here and keeps whatever direction it
						// had. OduExvC is the handler that also sets its direction to Reverse.
						this.pipeline2_38.SetColor = colorHeat_Shallow;
					}
				}
				else
				{
					// Turning SV8B off stops both of its lines in every mode.
					this.img_odu_SV8B.Source = Properties.Resources.Solenoid_valve3_off.BitmapToBitmapSource();
					this.pipeline2_37.Stop();
					this.pipeline2_38.Stop();
				}
			});
		}
		//SV9 ON主图显示V112，OFF显示V111图片
		private void V6_HeatSysDiagram4_5_OduSv9(bool on)
		{
			this.Dispatcher.Invoke(() =>
			{
				// Like SV6, SV9 is drawn open only while a compressor is running.
				if (on && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
				{
					// pipeline3_10 is driven only by this handler. INVRunSttaus starts the other
					// group 3 lines but not this one, and stops all of them, this one included,
					// when flow stops.
					this.img_odu_SV9.Source = Properties.Resources.Solenoid_valve2_on.BitmapToBitmapSource();
					this.pipeline3_10.SetColor = colorHeat_Deep;
					this.pipeline3_10.Direction = OrientationEnum.Reverse;
				}
				else
				{
					this.img_odu_SV9.Source = Properties.Resources.Solenoid_valve2_off.BitmapToBitmapSource();
					this.pipeline3_10.Stop();
				}
			});
		}
		//高压报警显示
		private void V6_HeatSysDiagram4_5_OduHPS(bool on)
		{
			this.Dispatcher.Invoke(() =>
			{
				if (on)
				{
					// One flag drives both the HPS and the LPS icons, so they always change
					// together.
					this.img_odu_HPS.Source = Properties.Resources.HPS_on.BitmapToBitmapSource();
					// The LPS icon takes its image from the HPS flag, with no separate
					// low-pressure input.
					this.img_odu_LPS.Source = Properties.Resources.LPS_on.BitmapToBitmapSource();
				}
				else
				{
					// The off images replace the on images directly, and no line animation is
					// affected.
					this.img_odu_HPS.Source = Properties.Resources.HPS_off.BitmapToBitmapSource();
					this.img_odu_LPS.Source = Properties.Resources.LPS_off.BitmapToBitmapSource();
				}
			});
		}
		//室外EXV开度B（除去mini的机型）
		private void V6_HeatSysDiagram4_5_OduExvB(int value)
		{
			// While the unit is off, EXV B updates are dropped before dispatching, so nothing on
			// its lines changes. The value is applied again through INVRunSttaus once the unit
			// runs.
			switch (oduRunmode)
			{
				// Returning before Invoke means nothing is marshalled for an off unit. The test
				// reads oduRunmode on the thread that raised the event.
				case SystemDiagramRunmode.关机:
					return;
				default:
					break;
			}
			this.Dispatcher.Invoke(() =>
			{
				//开度大于0时显示颜色，等于0时不显示
				if (value <= 0)
				{
					// An opening of 0 or less stops all four EXV B lines, even while a compressor
					// is running.
					this.pipeline2_24.Stop();
					this.pipeline2_25.Stop();
					this.pipeline2_26.Stop();
					this.pipeline2_27.Stop();
				}

				// With a positive opening but both compressors at 0, neither block below runs and
				// the four lines keep their current state.
				if (value > 0)
				{
					//ON状态下，且制热/制冷时执行
					if (value > 0 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0) && oduRunmode == SystemDiagramRunmode.制冷)
					{
						// In cooling, all four EXV B lines are shallow heat colour and flow in
						// reverse.
						this.pipeline2_24.SetColor = colorHeat_Shallow;
						this.pipeline2_24.Direction = OrientationEnum.Reverse;
						this.pipeline2_25.SetColor = colorHeat_Shallow;
						this.pipeline2_25.Direction = OrientationEnum.Reverse;
						this.pipeline2_26.SetColor = colorHeat_Shallow;
						this.pipeline2_26.Direction = OrientationEnum.Reverse;
						this.pipeline2_27.SetColor = colorHeat_Shallow;
						this.pipeline2_27.Direction = OrientationEnum.Reverse;
					}
					if (value > 0 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0) && oduRunmode == SystemDiagramRunmode.制热)
					{
						// In heating, the first two lines turn cool blue while pipeline2_26 and
						// pipeline2_27 stay shallow heat colour. This matches the split that
						// INVRunSttaus uses for the same lines.
						this.pipeline2_24.SetColor = colorCool;
						this.pipeline2_24.Direction = OrientationEnum.Reverse;
						this.pipeline2_25.SetColor = colorCool;
						this.pipeline2_25.Direction = OrientationEnum.Reverse;
						this.pipeline2_26.SetColor = colorHeat_Shallow;
						this.pipeline2_26.Direction = OrientationEnum.Reverse;
						this.pipeline2_27.SetColor = colorHeat_Shallow;
						this.pipeline2_27.Direction = OrientationEnum.Reverse;
					}
				}
			});
		}
		//室外EXV开度C
		private void V6_HeatSysDiagram4_5_OduExvC(int value)
		{
			// While the unit is off, EXV C updates are ignored entirely.
			switch (oduRunmode)
			{
				case SystemDiagramRunmode.关机:
					return;
				default:
					break;
			}
			// Unlike EXV B, this handler makes no compressor-speed test, so these lines can flow
			// with both compressors at 0 as long as the mode is not off. The valve states are
			// compared with "OFF" exactly, so any other text counts as open.
			this.Dispatcher.Invoke(() =>
			{
				//开度小于17或传入开度大于17，但SV5、SV8A、SV8B都为关闭状态时，停止管路数据流动
				if (value <= 17 || (value > 17 && Odu_Sv5.Equals("OFF") && Odu_Sv8A.Equals("OFF") && Odu_Sv8B.Equals("OFF")))
				{
					// At an opening of 17 or less, or above 17 with all three valves off, all
					// eleven EXV C lines stop, and none of the blocks below starts them again.
					this.pipeline2_16.Stop();
					this.pipeline2_17.Stop();
					this.pipeline2_18.Stop();
					this.pipeline2_19.Stop();
					this.pipeline2_20.Stop();
					this.pipeline2_21.Stop();
					this.pipeline2_22.Stop();
					this.pipeline2_23.Stop();
					this.pipeline2_36.Stop();
					this.pipeline2_37.Stop();
					this.pipeline2_38.Stop();
				}

				//开度大于17参与设定颜色方向
				if (value > 17)
				{
					// Order matters: all eleven lines are started first, and the checks below then
					// stop the ones whose valve is off. Example: at opening 30 with SV5 "ON", SV8A
					// "OFF" and SV8B "ON", all lines start, then pipeline2_22, pipeline2_23 and
					// pipeline2_36 stop, while pipeline2_20 and pipeline2_21 keep flowing because
					// SV8B is open.
					this.pipeline2_16.SetColor = colorHeat_Shallow;
					this.pipeline2_16.Direction = OrientationEnum.Reverse;
					this.pipeline2_17.SetColor = colorHeat_Shallow;
					this.pipeline2_17.Direction = OrientationEnum.Reverse;
					this.pipeline2_18.SetColor = colorHeat_Shallow;
					this.pipeline2_18.Direction = OrientationEnum.Reverse;
					this.pipeline2_19.SetColor = colorHeat_Shallow;
					this.pipeline2_19.Direction = OrientationEnum.Reverse;
					this.pipeline2_20.SetColor = colorHeat_Shallow;
					this.pipeline2_20.Direction = OrientationEnum.Reverse;
					this.pipeline2_21.SetColor = colorHeat_Shallow;
					this.pipeline2_21.Direction = OrientationEnum.Reverse;
					this.pipeline2_22.SetColor = colorHeat_Shallow;
					this.pipeline2_22.Direction = OrientationEnum.Reverse;
					this.pipeline2_23.SetColor = colorHeat_Shallow;
					this.pipeline2_23.Direction = OrientationEnum.Reverse;
					this.pipeline2_36.SetColor = colorHeat_Shallow;
					this.pipeline2_36.Direction = OrientationEnum.Reverse;
					this.pipeline2_37.SetColor = colorHeat_Shallow;
					this.pipeline2_37.Direction = OrientationEnum.Reverse;
					this.pipeline2_38.SetColor = colorHeat_Shallow;
					this.pipeline2_38.Direction = OrientationEnum.Reverse;
				}

				//开度大于17且SV5为OFF关闭状态时，需要停止line2_18数据流动
				if (value > 17 && Odu_Sv5.Equals("OFF"))
				{
					// pipeline2_18 is the only line tied to SV5.
					this.pipeline2_18.Stop();
				}

				//开度大于17且SV8A、SV8B为OFF关闭状态时，需要停止line2_22、line2_23、line2_36数据流动
				if (value > 17 && Odu_Sv8A.Equals("OFF"))
				{
					// These three lines depend on SV8A alone.
					this.pipeline2_22.Stop();
					this.pipeline2_23.Stop();
					this.pipeline2_36.Stop();
				}

				//开度大于17且V8B为OFF关闭状态时，需要停止line2_37、line2_38数据流动
				if (value > 17 && Odu_Sv8B.Equals("OFF"))
				{
					// These two lines depend on SV8B alone.
					this.pipeline2_37.Stop();
					this.pipeline2_38.Stop();
				}

				//开度大于17且SV8A、SV8B都为OFF关闭状态时，需要停止line2_20、line2_21数据流动
				if (value > 17 && Odu_Sv8A.Equals("OFF") && Odu_Sv8B.Equals("OFF"))
				{
					// pipeline2_20 and pipeline2_21 are shared by both SV8 valves, so they stop
					// only when SV8A and SV8B are both off.
					this.pipeline2_20.Stop();
					this.pipeline2_21.Stop();
				}
			});
		}
		#endregion

		#region 室内机
		//室内风扇1
		private void V6_HeatSysDiagram4_5_IduFanSpeed1(int fanSpeed)
		{
			this.Dispatcher.Invoke(() =>
			{
				// Indoor fans use the raw speed unscaled, with each unit's own run mode. The
				// outdoor fans are scaled by 0.14 instead.
				FanSpeedControl(ref storyboardIduFan1, this.img_idu_fan1, Idu_RunMode_1, fanSpeed);
			});
		}
		//室内风扇2
		private void V6_HeatSysDiagram4_5_IduFanSpeed2(int fanSpeed)
		{
			// Indoor fan 2 uses its own run mode and storyboard slot, and takes the raw speed
			// without scaling.
			this.Dispatcher.Invoke(() =>
			{
				FanSpeedControl(ref storyboardIduFan2, this.img_idu_fan2, Idu_RunMode_2, fanSpeed);
			});
		}
		//室内风扇3
		private void V6_HeatSysDiagram4_5_IduFanSpeed3(int fanSpeed)
		{
			// Indoor fan 3 follows the same pattern with its own run mode and storyboard slot.
			this.Dispatcher.Invoke(() =>
			{
				FanSpeedControl(ref storyboardIduFan3, this.img_idu_fan3, Idu_RunMode_3, fanSpeed);
			});
		}
		//室内机1状态
		private void V6_HeatSysDiagram4_5_IduRun1(SystemDiagramRunmode mode)
		{
			this.Dispatcher.Invoke(() =>
			{
				// Only the unit's icon changes here. The unit's lines are driven by the IduExv
				// handlers, which test the outdoor oduRunmode rather than this unit's own mode.
				IduRunMode(mode, this.img_idu1);
			});
		}
		//室内机2状态
		private void V6_HeatSysDiagram4_5_IduRun2(SystemDiagramRunmode mode)
		{
			this.Dispatcher.Invoke(() =>
			{
				IduRunMode(mode, this.img_idu2);
			});
		}
		//室内机3状态
		private void V6_HeatSysDiagram4_5_IduRun3(SystemDiagramRunmode mode)
		{
			this.Dispatcher.Invoke(() =>
			{
				IduRunMode(mode, this.img_idu3);
			});
		}
		//室内EXV开度一
		private void V6_HeatSysDiagram4_5_IduExv1(double value)
		{
			// INVRunSttaus calls this handler while it is already running on the UI thread. In
			// that case Dispatcher.Invoke runs the lambda inline instead of queuing it.
			this.Dispatcher.Invoke(() =>
			{
				//开度等于0或关机时停止管路
				if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
				{
					// No compressor-speed test is made here. When the compressors stop,
					// INVRunSttaus's stop branch is what stops these three lines.
					pipeline1_4.Stop();
					pipeline2_10.Stop();
					pipeline2_11.Stop();
				}

				// A positive opening in a mode other than Cool or Hot leaves the lines untouched.
				if (value > 0)
				{
					//制冷模式时，按设定方开始
					if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
					{
						// Example for cooling: the outer line pipeline1_4 and pipeline2_11 are
						// cool blue, and pipeline2_10 is shallow heat colour.
						pipeline1_4.SetColor = colorCool;
						pipeline1_4.Direction = OrientationEnum.Reverse;
						pipeline2_10.SetColor = colorHeat_Shallow;
						pipeline2_10.Direction = OrientationEnum.Reverse;
						pipeline2_11.SetColor = colorCool;
						pipeline2_11.Direction = OrientationEnum.Reverse;
					}
					if (value > 0 && oduRunmode == SystemDiagramRunmode.制热)
					{
						// In heating, pipeline1_4 turns deep heat colour and both pipeline2 lines
						// are shallow heat colour.
						pipeline1_4.SetColor = colorHeat_Deep;
						pipeline1_4.Direction = OrientationEnum.Reverse;
						pipeline2_10.SetColor = colorHeat_Shallow;
						pipeline2_10.Direction = OrientationEnum.Reverse;
						pipeline2_11.SetColor = colorHeat_Shallow;
						pipeline2_11.Direction = OrientationEnum.Reverse;
					}
				}
			});
		}
		//室内EXV开度二
		private void V6_HeatSysDiagram4_5_IduExv2(double value)
		{
			// Unit 2 follows the same rules as unit 1, on pipeline1_5, pipeline2_12 and
			// pipeline2_13.
			this.Dispatcher.Invoke(() =>
			{
				//开度等于0或关机时停止管路
				if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
				{
					pipeline1_5.Stop();
					pipeline2_12.Stop();
					pipeline2_13.Stop();
				}

				if (value > 0)
				{
					//制冷模式时，按设定方开始
					if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
					{
						// Cooling colours for unit 2 match unit 1: cool blue, shallow heat, cool
						// blue.
						pipeline1_5.SetColor = colorCool;
						pipeline1_5.Direction = OrientationEnum.Reverse;
						pipeline2_12.SetColor = colorHeat_Shallow;
						pipeline2_12.Direction = OrientationEnum.Reverse;
						pipeline2_13.SetColor = colorCool;
						pipeline2_13.Direction = OrientationEnum.Reverse;
					}
					if (value > 0 && oduRunmode == SystemDiagramRunmode.制热)
					{
						// Heating colours for unit 2 match unit 1: deep heat, shallow heat,
						// shallow heat.
						pipeline1_5.SetColor = colorHeat_Deep;
						pipeline1_5.Direction = OrientationEnum.Reverse;
						pipeline2_12.SetColor = colorHeat_Shallow;
						pipeline2_12.Direction = OrientationEnum.Reverse;
						pipeline2_13.SetColor = colorHeat_Shallow;
						pipeline2_13.Direction = OrientationEnum.Reverse;
					}
				}
			});
		}
		//室内EXV开度三
		private void V6_HeatSysDiagram4_5_IduExv3(double value)
		{
			// Unit 3 follows the same rules as unit 1, on pipeline1_6, pipeline2_14 and
			// pipeline2_15.
			this.Dispatcher.Invoke(() =>
			{
				//开度等于0或关机时停止管路
				if (value == 0 || oduRunmode == SystemDiagramRunmode.关机)
				{
					pipeline1_6.Stop();
					pipeline2_14.Stop();
					pipeline2_15.Stop();
				}

				if (value > 0)
				{
					//制冷模式时，按设定方开始
					if (value > 0 && oduRunmode == SystemDiagramRunmode.制冷)
					{
						// Cooling colours for unit 3 match unit 1.
						pipeline1_6.SetColor = colorCool;
						pipeline1_6.Direction = OrientationEnum.Reverse;
						pipeline2_14.SetColor = colorHeat_Shallow;
						pipeline2_14.Direction = OrientationEnum.Reverse;
						pipeline2_15.SetColor = colorCool;
						pipeline2_15.Direction = OrientationEnum.Reverse;
					}
					if (value > 0 && oduRunmode == SystemDiagramRunmode.制热)
					{
						// Heating colours for unit 3 match unit 1.
						pipeline1_6.SetColor = colorHeat_Deep;
						pipeline1_6.Direction = OrientationEnum.Reverse;
						pipeline2_14.SetColor = colorHeat_Shallow;
						pipeline2_14.Direction = OrientationEnum.Reverse;
						pipeline2_15.SetColor = colorHeat_Shallow;
						pipeline2_15.Direction = OrientationEnum.Reverse;
					}
				}
			});
		}
		//室内机1是否存在
		private void V6_HeatSysDiagram4_5_Idu1IsExist(bool exist)
		{
			this.Dispatcher.Invoke(() =>
			{
				// The helper is called inside the dispatched lambda because it sets Visibility on
				// UI elements.
				Idu1IsExist(exist);
			});
		}
		/// <summary>
		/// This shows or hides the same set of elements that Loaded hid for unit 1. Collapsed,
		/// unlike Hidden, frees their layout space.
		/// </summary>
		private void Idu1IsExist(bool e)
		{
			this.img_idu_EXV_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.Exv_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_idu_T1_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.IduT1Temperature_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_odu_T2_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.IduT2Temperature_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_idu_T2B_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.IduT2bTemperature_1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_idu1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_idu_fan1Base.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_idu_fan1.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.idu1_title.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			// The three branch lines are hidden together with the unit, but their flow is not
			// changed here. Flow still follows IduExv1 and INVRunSttaus.
			this.pipeline2_10.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.pipeline2_11.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.pipeline1_4.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
		}
		//室内机2是否存在
		private void V6_HeatSysDiagram4_5_Idu2IsExist(bool exist)
		{
			this.Dispatcher.Invoke(() =>
			{
				// The work is marshalled in the same way as for unit 1.
				Idu2IsExist(exist);
			});
		}
		/// <summary>
		/// This mirrors Idu1IsExist for unit 2's elements.
		/// </summary>
		private void Idu2IsExist(bool e)
		{
			// The same fifteen elements, with suffix 2, are toggled as for unit 1.
			this.img_idu_EXV_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.Exv_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_idu_T1_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.IduT1Temperature_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_odu_T2_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.IduT2Temperature_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_idu_T2B_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.IduT2bTemperature_2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_idu2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_idu_fan2Base.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_idu_fan2.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.idu2_title.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.pipeline2_12.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.pipeline2_13.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.pipeline1_5.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
		}
		//室内机3是否存在
		private void V6_HeatSysDiagram4_5_Idu3IsExist(bool exist)
		{
			this.Dispatcher.Invoke(() =>
			{
				// The work is marshalled in the same way as for unit 1.
				Idu3IsExist(exist);
			});
		}
		/// <summary>
		/// This mirrors Idu1IsExist for unit 3's elements.
		/// </summary>
		private void Idu3IsExist(bool e)
		{
			// The same fifteen elements, with suffix 3, are toggled as for unit 1.
			this.img_idu_EXV_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.Exv_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_idu_T1_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.IduT1Temperature_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_odu_T2_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.IduT2Temperature_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_idu_T2B_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.IduT2bTemperature_3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_idu3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_idu_fan3Base.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.img_idu_fan3.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.idu3_title.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.pipeline2_14.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.pipeline2_15.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
			this.pipeline1_6.Visibility = e ? Visibility.Visible : Visibility.Collapsed;
		}
		#endregion

		#region 公共方法
		//风扇动画控制
		private void FanSpeedControl(ref Storyboard storyboard, Image img, SystemDiagramRunmode runMode, int speed)
		{
			// A run mode of off, or a speed of exactly 0, stops the fan. Any other speed,
			// including a negative one, goes to one of the start branches below.
			if (runMode == SystemDiagramRunmode.关机 || speed == 0)
			{
				// The null-conditional call lets a fan that was never started be stopped without
				// error.
				storyboard?.Remove(img);
				// Clearing the slot means the next non-zero speed goes through the creation branch
				// and builds a fresh storyboard.
				storyboard = null;
			}
			else if (storyboard.IsEmpty())
			{
				// The new storyboard is stored through the ref parameter, so the caller's field
				// keeps it for later speed changes.
				storyboard = new Storyboard();
				// A new storyboard starts at the requested speed. Later changes only adjust
				// SpeedRatio and restart it on the same image.
				StoryByOrient(storyboard, img, 0, speed);
			}
			else
			{
				// Begin is called with isControllable true, so the storyboard can be removed from
				// img later.
				storyboard.SpeedRatio = speed;
				// Setting SpeedRatio and calling Begin again changes the rate on the existing
				// storyboard, so no second animation is added to img.
				storyboard.Begin(img, true);
			}
		}
		//IDU室内机运行模式
		private void IduRunMode(SystemDiagramRunmode runMode, Image image)
		{
			// Only the icon changes. A mode outside the three listed ones falls to default and
			// leaves the current image.
			switch (runMode)
			{
				case SystemDiagramRunmode.关机:
					image.Source = Properties.Resources.IDU_off.BitmapToBitmapSource();
					break;
				case SystemDiagramRunmode.制冷:
					image.Source = Properties.Resources.IDU_EVAP.BitmapToBitmapSource();
					break;
				case SystemDiagramRunmode.制热:
					image.Source = Properties.Resources.IDU_COND.BitmapToBitmapSource();
					break;
				// The default case lets any other mode value pass without changing the image.
				default:
					break;
			}
		}
		//ODU室外机运行模式
		private void OduRunMode(SystemDiagramRunmode runMode, Image image)
		{
			// The mode is stored before INVRunSttaus runs, because that method reads oduRunmode to
			// choose colours and directions.
			oduRunmode = runMode;
			//制冷制热
			if (runMode != SystemDiagramRunmode.关机)
			{
				// The four-way valve icon shows on for both cooling and heating. Here INVRunSttaus
				// runs before the condenser image below is set.
				img_odu_ESC.Source = Properties.Resources.four_way_valve_on.BitmapToBitmapSource();
				// The four-way valve shows ON for both cooling and heating. Pipe flow still waits
				// for a compressor speed above zero.
				INVRunSttaus(Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0);
			}
			//关机
			if (runMode == SystemDiagramRunmode.关机)
			{
				// Shutting down swaps the condenser and valve icons to off, then stops every line
				// through INVRunSttaus.
				image.Source = Properties.Resources.condenser_off.BitmapToBitmapSource();
				img_odu_ESC.Source = Properties.Resources.four_way_valve_off.BitmapToBitmapSource();
				INVRunSttaus(false);
			}
			//制冷
			if (runMode == SystemDiagramRunmode.制冷)
			{
				// The image named cond is shown in cooling, matching the outdoor coil's role in
				// that mode.
				image.Source = Properties.Resources.condenser_cond.BitmapToBitmapSource();
			}
			//制热
			if (runMode == SystemDiagramRunmode.制热)
			{
				// The image named Evap is shown in heating.
				image.Source = Properties.Resources.condenser_Evap.BitmapToBitmapSource();
			}
		}
		//INV数据显示
		private void INVRunSttaus(bool status)
		{
			// Flow is drawn only when a compressor reports a speed and the unit is in a run mode.
			// Every other case falls through to the full stop below.
			if (status && oduRunmode != SystemDiagramRunmode.关机)
			{
				// This repeats the outer mode test, so this block runs whenever the outer one
				// does.
				if (oduRunmode != SystemDiagramRunmode.关机)
				{
					// These lines get only a colour here. Their direction is set in the Cool or
					// Hot block below.
					this.pipeline2_4.SetColor = colorHeat_Shallow;
					this.pipeline2_5.SetColor = colorHeat_Shallow;
					this.pipeline2_6.SetColor = colorHeat_Shallow;
					this.pipeline2_7.SetColor = colorHeat_Shallow;
					this.pipeline2_8.SetColor = colorHeat_Shallow;
					this.pipeline2_9.SetColor = colorHeat_Shallow;
					this.pipeline2_26.SetColor = colorHeat_Shallow;
					this.pipeline2_27.SetColor = colorHeat_Shallow;
					this.pipeline2_32.SetColor = colorHeat_Shallow;
					this.pipeline2_33.SetColor = colorHeat_Shallow;
					this.pipeline2_34.SetColor = colorHeat_Shallow;
					this.pipeline2_35.SetColor = colorHeat_Shallow;
					// The deep-colour group 3 lines flow in reverse in both modes. pipeline3_10 is
					// left to the SV9 handler.
					this.pipeline3_1.SetColor = colorHeat_Deep;
					this.pipeline3_1.Direction = OrientationEnum.Reverse;
					this.pipeline3_2.SetColor = colorHeat_Deep;
					this.pipeline3_2.Direction = OrientationEnum.Reverse;
					this.pipeline3_3.SetColor = colorHeat_Deep;
					this.pipeline3_3.Direction = OrientationEnum.Reverse;
					this.pipeline3_4.SetColor = colorHeat_Deep;
					this.pipeline3_4.Direction = OrientationEnum.Reverse;
					this.pipeline3_5.SetColor = colorHeat_Deep;
					this.pipeline3_5.Direction = OrientationEnum.Reverse;
					this.pipeline3_6.SetColor = colorHeat_Deep;
					this.pipeline3_6.Direction = OrientationEnum.Reverse;
					this.pipeline3_7.SetColor = colorHeat_Deep;
					this.pipeline3_7.Direction = OrientationEnum.Reverse;
					this.pipeline3_8.SetColor = colorHeat_Deep;
					this.pipeline3_8.Direction = OrientationEnum.Reverse;
					this.pipeline3_9.SetColor = colorHeat_Deep;
					this.pipeline3_9.Direction = OrientationEnum.Reverse;
					// All twenty-one group 4 lines get the same cool colour and reverse direction,
					// whichever run mode is active.
					this.pipeline4_1.SetColor = colorCool;
					this.pipeline4_1.Direction = OrientationEnum.Reverse;
					this.pipeline4_2.SetColor = colorCool;
					this.pipeline4_2.Direction = OrientationEnum.Reverse;
					this.pipeline4_3.SetColor = colorCool;
					this.pipeline4_3.Direction = OrientationEnum.Reverse;
					this.pipeline4_4.SetColor = colorCool;
					this.pipeline4_4.Direction = OrientationEnum.Reverse;
					this.pipeline4_5.SetColor = colorCool;
					this.pipeline4_5.Direction = OrientationEnum.Reverse;
					this.pipeline4_6.SetColor = colorCool;
					this.pipeline4_6.Direction = OrientationEnum.Reverse;
					this.pipeline4_7.SetColor = colorCool;
					this.pipeline4_7.Direction = OrientationEnum.Reverse;
					this.pipeline4_8.SetColor = colorCool;
					this.pipeline4_8.Direction = OrientationEnum.Reverse;
					this.pipeline4_9.SetColor = colorCool;
					this.pipeline4_9.Direction = OrientationEnum.Reverse;
					this.pipeline4_10.SetColor = colorCool;
					this.pipeline4_10.Direction = OrientationEnum.Reverse;
					this.pipeline4_11.SetColor = colorCool;
					this.pipeline4_11.Direction = OrientationEnum.Reverse;
					this.pipeline4_12.SetColor = colorCool;
					this.pipeline4_12.Direction = OrientationEnum.Reverse;
					this.pipeline4_13.SetColor = colorCool;
					this.pipeline4_13.Direction = OrientationEnum.Reverse;
					this.pipeline4_14.SetColor = colorCool;
					this.pipeline4_14.Direction = OrientationEnum.Reverse;
					this.pipeline4_15.SetColor = colorCool;
					this.pipeline4_15.Direction = OrientationEnum.Reverse;
					this.pipeline4_16.SetColor = colorCool;
					this.pipeline4_16.Direction = OrientationEnum.Reverse;
					this.pipeline4_17.SetColor = colorCool;
					this.pipeline4_17.Direction = OrientationEnum.Reverse;
					this.pipeline4_18.SetColor = colorCool;
					this.pipeline4_18.Direction = OrientationEnum.Reverse;
					this.pipeline4_19.SetColor = colorCool;
					this.pipeline4_19.Direction = OrientationEnum.Reverse;
					this.pipeline4_20.SetColor = colorCool;
					this.pipeline4_20.Direction = OrientationEnum.Reverse;
					this.pipeline4_21.SetColor = colorCool;
					this.pipeline4_21.Direction = OrientationEnum.Reverse;
					// Group 6 is lit here every time flow starts, but group 5 is left untouched
					// and waits for an SV4 event.
					this.pipeline6_1.Stroke = this.colorHeat_Deep;
					this.pipeline6_2.Stroke = this.colorHeat_Deep;
					this.pipeline6_4.Stroke = this.colorHeat_Shallow;
					this.pipeline6_3.Source = Properties.Resources.capillary2_on.BitmapToBitmapSource();
					//增加函数以确定ODU管路和IDU管路上EXV开度的控制
					V6_HeatSysDiagram4_5_IduExv1(Idu_Exv_1);
					// These indoor EXV calls, including the unit 1 call above, run inline on the
					// UI thread because this method is already inside a dispatched lambda. Each
					// one re-applies its unit's lines from the last stored opening.
					V6_HeatSysDiagram4_5_IduExv2(Idu_Exv_2);
					V6_HeatSysDiagram4_5_IduExv3(Idu_Exv_3);
					// SV6 is stored as text, so ON is any non-empty value containing "ON".
					V6_HeatSysDiagram4_5_OduSv6(!Odu_Sv6.IsEmpty() && Odu_Sv6.Contains("ON"));
					// EXV B is re-applied with its stored opening. The Cool and Hot blocks below
					// then set pipeline2_24 and pipeline2_25 again, whatever EXV B did. SV4, SV5,
					// SV8A, SV8B, SV9 and EXV C are not re-applied here, so their lines change
					// only on their own next events.
					V6_HeatSysDiagram4_5_OduExvB(Odu_ExvB);
				}
				//制冷
				if (oduRunmode == SystemDiagramRunmode.制冷)
				{
					// In cooling, group 1 is cool blue, pipeline2_1 and pipeline2_2 are deep heat
					// colour, and pipeline2_3 is shallow heat colour.
					this.pipeline1_1.SetColor = colorCool;
					this.pipeline1_1.Direction = OrientationEnum.Reverse;
					this.pipeline1_2.SetColor = colorCool;
					this.pipeline1_2.Direction = OrientationEnum.Reverse;
					this.pipeline1_3.SetColor = colorCool;
					this.pipeline1_3.Direction = OrientationEnum.Reverse;
					this.pipeline2_1.SetColor = colorHeat_Deep;
					this.pipeline2_1.Direction = OrientationEnum.Reverse;
					this.pipeline2_2.SetColor = colorHeat_Deep;
					this.pipeline2_2.Direction = OrientationEnum.Reverse;
					this.pipeline2_3.SetColor = colorHeat_Shallow;
					this.pipeline2_3.Direction = OrientationEnum.Reverse;
					// These lines were coloured in the block above, so only their direction is set
					// here.
					this.pipeline2_4.Direction = OrientationEnum.Reverse;
					this.pipeline2_5.Direction = OrientationEnum.Reverse;
					this.pipeline2_6.Direction = OrientationEnum.Reverse;
					this.pipeline2_7.Direction = OrientationEnum.Reverse;
					this.pipeline2_8.Direction = OrientationEnum.Reverse;
					this.pipeline2_9.Direction = OrientationEnum.Reverse;
					// This sets the same shallow colour that OduExvB uses for these lines in
					// cooling.
					this.pipeline2_24.SetColor = colorHeat_Shallow;
					this.pipeline2_24.Direction = OrientationEnum.Reverse;
					this.pipeline2_25.SetColor = colorHeat_Shallow;
					this.pipeline2_25.Direction = OrientationEnum.Reverse;
					this.pipeline2_26.Direction = OrientationEnum.Reverse;
					this.pipeline2_27.Direction = OrientationEnum.Reverse;
					//显示
					this.pipeline2_31.SetColor = colorHeat_Shallow;
					this.pipeline2_31.Direction = OrientationEnum.Reverse;
					this.pipeline2_32.Direction = OrientationEnum.Reverse;
					this.pipeline2_33.Direction = OrientationEnum.Reverse;
					this.pipeline2_34.Direction = OrientationEnum.Reverse;
					this.pipeline2_35.Direction = OrientationEnum.Reverse;
					// The bend line is started directly with both colour and direction in a single
					// call.
					this.pipeline2_39.Start(colorHeat_Shallow, OrientationEnum.Reverse);
				}
				//制热
				if (oduRunmode == SystemDiagramRunmode.制热)
				{
					// Heating swaps the colours of the first lines: group 1 turns deep heat
					// colour, and pipeline2_1 to pipeline2_3 turn cool blue.
					this.pipeline1_1.SetColor = colorHeat_Deep;
					this.pipeline1_1.Direction = OrientationEnum.Reverse;
					this.pipeline1_2.SetColor = colorHeat_Deep;
					this.pipeline1_2.Direction = OrientationEnum.Reverse;
					this.pipeline1_3.SetColor = colorHeat_Deep;
					this.pipeline1_3.Direction = OrientationEnum.Reverse;
					this.pipeline2_1.SetColor = colorCool;
					this.pipeline2_1.Direction = OrientationEnum.Reverse;
					this.pipeline2_2.SetColor = colorCool;
					this.pipeline2_2.Direction = OrientationEnum.Reverse;
					this.pipeline2_3.SetColor = colorCool;
					this.pipeline2_3.Direction = OrientationEnum.Reverse;
					this.pipeline2_4.Direction = OrientationEnum.Reverse;
					this.pipeline2_5.Direction = OrientationEnum.Reverse;
					this.pipeline2_6.Direction = OrientationEnum.Reverse;
					this.pipeline2_7.Direction = OrientationEnum.Reverse;
					this.pipeline2_8.Direction = OrientationEnum.Reverse;
					this.pipeline2_9.Direction = OrientationEnum.Reverse;
					// In heating, pipeline2_24 and pipeline2_25 are cool blue, which matches
					// OduExvB's heating branch.
					this.pipeline2_24.SetColor = colorCool;
					this.pipeline2_24.Direction = OrientationEnum.Reverse;
					this.pipeline2_25.SetColor = colorCool;
					this.pipeline2_25.Direction = OrientationEnum.Reverse;
					this.pipeline2_26.Direction = OrientationEnum.Reverse;
					this.pipeline2_27.Direction = OrientationEnum.Reverse;
					//显示
					this.pipeline2_31.SetColor = colorCool;
					this.pipeline2_31.Direction = OrientationEnum.Reverse;
					this.pipeline2_32.Direction = OrientationEnum.Reverse;
					this.pipeline2_33.Direction = OrientationEnum.Reverse;
					this.pipeline2_34.Direction = OrientationEnum.Reverse;
					this.pipeline2_35.Direction = OrientationEnum.Reverse;
					// The bend line uses the shallow heat colour in heating as well as in cooling.
					this.pipeline2_39.Start(colorHeat_Shallow, OrientationEnum.Reverse);
				}
			}
			else
			{
				// This stops every animated line, indoor branches included, and greys both
				// capillary groups. Valve icons keep their last image.
				this.pipeline1_1.Stop();
				// This branch runs both when no compressor is turning and when the mode is off. It
				// stops the lines owned by the valve and EXV handlers as well as the main ones.
				this.pipeline1_2.Stop();
				this.pipeline1_3.Stop();
				this.pipeline2_1.Stop();
				this.pipeline2_2.Stop();
				this.pipeline2_3.Stop();
				this.pipeline2_4.Stop();
				this.pipeline2_5.Stop();
				this.pipeline2_6.Stop();
				this.pipeline2_7.Stop();
				this.pipeline2_8.Stop();
				this.pipeline2_9.Stop();
				this.pipeline2_11.Stop();
				this.pipeline2_13.Stop();
				this.pipeline2_15.Stop();
				this.pipeline2_16.Stop();
				this.pipeline2_17.Stop();
				this.pipeline2_18.Stop();
				this.pipeline2_19.Stop();
				this.pipeline2_20.Stop();
				this.pipeline2_21.Stop();
				this.pipeline2_22.Stop();
				this.pipeline2_23.Stop();
				this.pipeline2_24.Stop();
				this.pipeline2_25.Stop();
				this.pipeline2_26.Stop();
				this.pipeline2_27.Stop();
				this.pipeline2_28.Stop();
				this.pipeline2_29.Stop();
				this.pipeline2_30.Stop();
				this.pipeline2_31.Stop();
				this.pipeline2_32.Stop();
				this.pipeline2_33.Stop();
				this.pipeline2_34.Stop();
				this.pipeline2_35.Stop();
				this.pipeline2_36.Stop();
				this.pipeline2_37.Stop();
				this.pipeline2_38.Stop();
				this.pipeline2_39.Stop();
				// The indoor branch lines stop here too, so the indoor EXV handlers do not need to
				// see a compressor stop.
				this.pipeline1_4.Stop();
				this.pipeline2_10.Stop();
				this.pipeline1_5.Stop();
				this.pipeline2_12.Stop();
				this.pipeline1_6.Stop();
				this.pipeline2_14.Stop();
				this.pipeline3_1.Stop();
				this.pipeline3_2.Stop();
				this.pipeline3_3.Stop();
				this.pipeline3_4.Stop();
				this.pipeline3_5.Stop();
				this.pipeline3_6.Stop();
				this.pipeline3_7.Stop();
				this.pipeline3_8.Stop();
				this.pipeline3_9.Stop();
				this.pipeline3_10.Stop();
				this.pipeline4_1.Stop();
				this.pipeline4_2.Stop();
				this.pipeline4_3.Stop();
				this.pipeline4_4.Stop();
				this.pipeline4_5.Stop();
				this.pipeline4_6.Stop();
				this.pipeline4_7.Stop();
				this.pipeline4_8.Stop();
				this.pipeline4_9.Stop();
				this.pipeline4_10.Stop();
				this.pipeline4_11.Stop();
				this.pipeline4_12.Stop();
				this.pipeline4_13.Stop();
				this.pipeline4_14.Stop();
				this.pipeline4_15.Stop();
				this.pipeline4_16.Stop();
				this.pipeline4_17.Stop();
				this.pipeline4_18.Stop();
				this.pipeline4_19.Stop();
				this.pipeline4_20.Stop();
				this.pipeline4_21.Stop();
				// Group 5 is greyed here as well as by SV4 turning off, and it is lit again only
				// by an SV4 event.
				this.pipeline5_1.Stroke = this.colorOff;
				this.pipeline5_2.Stroke = this.colorOff;
				this.pipeline5_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
				this.pipeline5_4.Stroke = this.colorOff;
				this.pipeline6_1.Stroke = this.colorOff;
				this.pipeline6_2.Stroke = this.colorOff;
				this.pipeline6_4.Stroke = this.colorOff;
				this.pipeline6_3.Source = Properties.Resources.capillary2_off.BitmapToBitmapSource();
			}
		}
		#endregion
	}
}
