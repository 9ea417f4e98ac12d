/*
 * Holds the live readings drawn on a refrigerant system diagram: one outdoor unit, six indoor unit
 * slots, a switch box with its valves, an F-MS box and six merge flags. Values are written into
 * the properties from outside. Each setter stores the value and calls OnPropertyChanged so that
 * bound text refreshes. Values that drive animation also call a public Action delegate, mostly
 * only when the value changes. Run modes pass through SetRunMode, which maps a RunModeEnum to a
 * SystemDiagramRunmode before calling the delegate. The reset methods put -1, empty text or false
 * into the state so that the next reading differs and the matching delegates fire again, and
 * delegates must be attached before readings arrive, since an earlier value is not replayed.
 */
using model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

namespace frontend.Controll.SystemDiagram
{
    /// <summary>
    /// 这是一个抽象类, 提供默认实现, 每个头文件需要继承这个类
    /// </summary>
    public abstract class SystemDiagramBaseV8 : SystemDiagramBase
    {
        #region 系统和AHU图，外机参数
        /// <summary>
        /// Backing value for the outdoor address. No reset method writes it, so it keeps the last
        /// address across ResetOduData.
        /// </summary>
        private int odu_Address = 0;
        /// <summary>
        /// Display only. Unlike the indoor units, this address raises no presence event and uses no
        /// -1 convention.
        /// </summary>
        public int Odu_DevriceAddress
        {
            get => odu_Address;
            set
            {
                odu_Address = value;
                // Raised on every write, including a repeat of the same address, since no
                // comparison guards it.
                OnPropertyChanged(nameof(Odu_DevriceAddress));
            }
        }

        /// <summary>
        /// Starts at 关机, so a first write of 关机 raises no OduRunEvent. Any other first mode
        /// does.
        /// </summary>
        private RunModeEnum odu_RunMode = RunModeEnum.关机;
        /// <summary>
        /// Within this class OduRunEvent is raised only from this setter. A repeated mode raises no
        /// OduRunEvent but still raises the property notice below.
        /// </summary>
        public RunModeEnum Odu_RunMode
        {
            get => odu_RunMode;
            set
            {
                // Runs before the field is assigned, so SetRunMode still sees the previous mode
                // and can skip repeated values. Swapping these two lines would stop the event from
                // ever firing.
                SetRunMode(OduRunEvent, odu_RunMode, value);
                // Stores the raw RunModeEnum, not the mapped diagram state, so the next comparison
                // in SetRunMode is made between raw modes.
                odu_RunMode = value;
                OnPropertyChanged(nameof(Odu_RunMode));
            }
        }

        /// <summary>
        /// A plain display value. Every write raises a notice, even when the value has not changed.
        /// </summary>
        private double odu_T3 = 0;
        public double Odu_T3
        {
            get => odu_T3;
            set
            {
                odu_T3 = value;
                OnPropertyChanged(nameof(Odu_T3));
            }
        }

        /// <summary>
        /// Follows the same display-only pattern as Odu_T3, as do the other outdoor temperatures
        /// down to Odu_TG: store, then notify, with no comparison and no event.
        /// </summary>
        private double odu_T3B = 0;
        public double Odu_T3B
        {
            get => odu_T3B;
            set
            {
                odu_T3B = value;
                OnPropertyChanged(nameof(Odu_T3B));
            }
        }

        private double odu_T4 = 0;
        public double Odu_T4
        {
            get => odu_T4;
            set
            {
                odu_T4 = value;
                OnPropertyChanged(nameof(Odu_T4));
            }
        }

        private double odu_T5 = 0;
        public double Odu_T5
        {
            get => odu_T5;
            set
            {
                odu_T5 = value;
                OnPropertyChanged(nameof(Odu_T5));
            }
        }

        private double odu_T6A = 0;
        public double Odu_T6A
        {
            get => odu_T6A;
            set
            {
                odu_T6A = value;
                OnPropertyChanged(nameof(Odu_T6A));
            }
        }

        private double odu_T6B = 0;
        public double Odu_T6B
        {
            get => odu_T6B;
            set
            {
                odu_T6B = value;
                OnPropertyChanged(nameof(Odu_T6B));
            }
        }

        private double odu_T71 = 0;
        public double Odu_T71
        {
            get => odu_T71;
            set
            {
                odu_T71 = value;
                OnPropertyChanged(nameof(Odu_T71));
            }
        }

        private double odu_T72 = 0;
        public double Odu_T72
        {
            get => odu_T72;
            set
            {
                odu_T72 = value;
                OnPropertyChanged(nameof(Odu_T72));
            }
        }

        /// <summary>
        /// Display only, and no reset method clears it, so it shows the last reading until a new
        /// one arrives.
        /// </summary>
        private double odu_T7C1 = 0;
        public double Odu_T7C1
        {
            get => odu_T7C1;
            set
            {
                odu_T7C1 = value;
                OnPropertyChanged(nameof(Odu_T7C1));
            }
        }

        private double odu_T7C2 = 0;
        public double Odu_T7C2
        {
            get => odu_T7C2;
            set
            {
                odu_T7C2 = value;
                OnPropertyChanged(nameof(Odu_T7C2));
            }
        }

        private double odu_T8 = 0;
        public double Odu_T8
        {
            get => odu_T8;
            set
            {
                odu_T8 = value;
                OnPropertyChanged(nameof(Odu_T8));
            }
        }

        private double odu_TL = 0;
        public double Odu_TL
        {
            get => odu_TL;
            set
            {
                odu_TL = value;
                OnPropertyChanged(nameof(Odu_TL));
            }
        }



        /// <summary>
        /// The field is named odu_Tg while the property is Odu_TG. Bindings must use the property
        /// name, which is the name the notice below reports.
        /// </summary>
        private double odu_Tg = 0;
        public double Odu_TG
        {
            get => odu_Tg;
            set
            {
                odu_Tg = value;
                OnPropertyChanged(nameof(Odu_TG));
            }
        }

        /// <summary>
        /// Starts as null, so the first non-null write always raises OduSv4Event. Writing null
        /// while the field is still null is skipped without error.
        /// </summary>
        private string odu_Sv4 = null;
        public string Odu_Sv4
        {
            get => odu_Sv4;
            set
            {
                // Compares the raw input with the stored ON or OFF text, not with the last raw
                // input. Example: stored OFF, write "0"; "0" differs from "OFF", so
                // OduSv4Event(false) fires again and OFF is stored again.
                if (odu_Sv4 != value)
                {
                    // Any text containing the digit 1 counts as energised, for example "1", "01"
                    // or "10". Everything else counts as off. The value must not be null once it
                    // differs from the stored one, because Contains would throw.
                    if (value.Contains("1"))
                    {
                        // Raised before the field changes, so a handler reading Odu_Sv4 during the
                        // call still sees the previous ON, OFF or null.
                        OduSv4Event?.Invoke(true);
                        // The raw text is not kept. Only ON or OFF is stored, so the getter never
                        // returns what was written. A later write of "1" compares unequal to "ON",
                        // so the event fires again on every such write.
                        odu_Sv4 = "ON";
                    }
                    else
                    {
                        OduSv4Event?.Invoke(false);
                        odu_Sv4 = "OFF";
                    }
                }
                // Notifies even when nothing changed, so bound text refreshes on every poll.
                OnPropertyChanged(nameof(Odu_Sv4));

            }
        }

        /// <summary>
        /// Starts as null like Odu_Sv4, so the first non-null write raises OduSv5Event with true or
        /// false.
        /// </summary>
        private string odu_Sv5 = null;
        public string Odu_Sv5
        {
            get => odu_Sv5;
            set
            {
                if (odu_Sv5 != value)
                {
                    // Example: "10" contains a 1, so true is raised and ON stored, while "0" or
                    // empty text raise false and store OFF.
                    if (value.Contains("1"))
                    {
                        OduSv5Event?.Invoke(true);
                        odu_Sv5 = "ON";
                    }
                    else
                    {
                        OduSv5Event?.Invoke(false);
                        odu_Sv5 = "OFF";
                    }
                }
                OnPropertyChanged(nameof(Odu_Sv5));

            }
        }

        /// <summary>
        /// Same valve rule as Odu_Sv4, raising OduSv6Event and storing only ON or OFF.
        /// </summary>
        private string odu_Sv6 = null;
        public string Odu_Sv6
        {
            get => odu_Sv6;
            set
            {
                if (odu_Sv6 != value)
                {
                    if (value.Contains("1"))
                    {
                        OduSv6Event?.Invoke(true);
                        odu_Sv6 = "ON";
                    }
                    else
                    {
                        OduSv6Event?.Invoke(false);
                        odu_Sv6 = "OFF";
                    }
                }
                OnPropertyChanged(nameof(Odu_Sv6));

            }
        }

        /// <summary>
        /// Same valve rule, raising OduSv7Event. ResetOduData writes empty text through this
        /// setter.
        /// </summary>
        private string odu_Sv7 = null;
        public string Odu_Sv7
        {
            get => odu_Sv7;
            set
            {
                if (odu_Sv7 != value)
                {
                    if (value.Contains("1"))
                    {
                        OduSv7Event?.Invoke(true);
                        odu_Sv7 = "ON";
                    }
                    else
                    {
                        OduSv7Event?.Invoke(false);
                        odu_Sv7 = "OFF";
                    }
                }
                OnPropertyChanged(nameof(Odu_Sv7));

            }
        }

        /// <summary>
        /// Same valve rule, raising OduSv8AEvent.
        /// </summary>
        private string odu_Sv8A = null;
        public string Odu_Sv8A
        {
            get => odu_Sv8A;
            set
            {
                if (odu_Sv8A != value)
                {
                    if (value.Contains("1"))
                    {
                        OduSv8AEvent?.Invoke(true);
                        odu_Sv8A = "ON";
                    }
                    else
                    {
                        OduSv8AEvent?.Invoke(false);
                        odu_Sv8A = "OFF";
                    }
                }
                OnPropertyChanged(nameof(Odu_Sv8A));

            }
        }

        /// <summary>
        /// Same valve rule. ResetOduData writes empty text through this setter, which raises false
        /// and stores OFF.
        /// </summary>
        private string odu_Sv8B = null;
        public string Odu_Sv8B
        {
            get => odu_Sv8B;
            set
            {
                if (odu_Sv8B != value)
                {
                    if (value.Contains("1"))
                    {
                        OduSv8BEvent?.Invoke(true);
                        odu_Sv8B = "ON";
                    }
                    else
                    {
                        OduSv8BEvent?.Invoke(false);
                        odu_Sv8B = "OFF";
                    }
                }
                OnPropertyChanged(nameof(Odu_Sv8B));

            }
        }

        /// <summary>
        /// Starts at 0, so a first opening of 0 raises no OduExvAEvent. ResetOduData puts -1 here
        /// so the next opening, even 0, raises it.
        /// </summary>
        private int odu_ExvA = 0;
        public int Odu_ExvA
        {
            get => odu_ExvA;
            set
            {
                if (odu_ExvA != value)
                {
                    // The event is raised with the new value before the field is stored. A handler
                    // that reads Odu_ExvA inside the event still gets the old opening.
                    OduExvAEvent?.Invoke(value);
                }
                odu_ExvA = value;
                OnPropertyChanged(nameof(Odu_ExvA));
            }
        }

        /// <summary>
        /// Same change-only rule as Odu_ExvA, raising OduExvBEvent, and also set to -1 by
        /// ResetOduData.
        /// </summary>
        private int odu_ExvB = 0;
        public int Odu_ExvB
        {
            get => odu_ExvB;
            set
            {
                if (odu_ExvB != value)
                {
                    OduExvBEvent?.Invoke(value);
                }
                odu_ExvB = value;
                OnPropertyChanged(nameof(Odu_ExvB));
            }
        }

        /// <summary>
        /// Same change-only rule, raising OduExvCEvent.
        /// </summary>
        private int odu_ExvC = 0;
        public int Odu_ExvC
        {
            get => odu_ExvC;
            set
            {
                if (odu_ExvC != value)
                {
                    OduExvCEvent?.Invoke(value);
                }
                // Stored after the event and written even when unchanged, so the notice below
                // fires on every write.
                odu_ExvC = value;
                OnPropertyChanged(nameof(Odu_ExvC));
            }
        }

        /// <summary>
        /// Starts at 0 and no reset method writes it, so after ResetOduData an unchanged fan speed
        /// stays silent.
        /// </summary>
        private int odu_FanSpeed1 = 0;
        public int Odu_FanSpeed1
        {
            get => odu_FanSpeed1;
            set
            {
                // Compares through the getter, which returns the field, so this is the same check
                // as on the field. The event fires only on a real speed change.
                if (Odu_FanSpeed1 != value)
                {
                    // Example: stored 0, a write of 45 raises OduFanSpeed1Event(45), a second 45
                    // raises nothing, and a write of 0 then raises it with 0.
                    OduFanSpeed1Event?.Invoke(value);
                }
                odu_FanSpeed1 = value;
                OnPropertyChanged(nameof(Odu_FanSpeed1));
            }
        }

        /// <summary>
        /// Same change-only rule as fan 1, raising OduFanSpeed2Event.
        /// </summary>
        private int odu_FanSpeed2 = 0;
        public int Odu_FanSpeed2
        {
            get => odu_FanSpeed2;
            set
            {
                if (Odu_FanSpeed2 != value)
                {
                    OduFanSpeed2Event?.Invoke(value);
                }
                odu_FanSpeed2 = value;
                OnPropertyChanged(nameof(Odu_FanSpeed2));
            }
        }

        /// <summary>
        /// Last speed passed to Odu_CompressorSpeed1Event. Only the setter below writes it, and no
        /// reset method touches it.
        /// </summary>
        private int odu_CompressorSpeed1_old = 0;//临时
        /// <summary>
        /// The last speed sent to listeners is kept in its own field, apart from the displayed
        /// value. The event fires only when a new speed differs from that one. With a start of 0, a
        /// first reading of 0 stays silent.
        /// </summary>
        private int odu_CompressorSpeed1 = 0;
        public int Odu_CompressorSpeed1
        {
            get => odu_CompressorSpeed1;
            set
            {
                // The displayed speed is updated before the comparison. Listeners reading the
                // property inside the event therefore see the new value.
                odu_CompressorSpeed1 = value;
                // Example: last sent 0, a write of 30 raises the event with 30 and records 30, a
                // second 30 stays silent, and a write of 0 raises it with 0.
                if (odu_CompressorSpeed1_old != value)
                {
                    Odu_CompressorSpeed1Event?.Invoke(value);
                    odu_CompressorSpeed1_old = value;
                }
                OnPropertyChanged(nameof(Odu_CompressorSpeed1));
            }
        }

        /// <summary>
        /// Last speed sent to Odu_CompressorSpeed2Event, kept apart from the displayed value in the
        /// field below.
        /// </summary>
        private int odu_CompressorSpeed2_old = 0;
        private int odu_CompressorSpeed2 = 0;
        public int Odu_CompressorSpeed2
        {
            get => odu_CompressorSpeed2;
            set
            {
                // Same rule as compressor 1: the event fires only when the speed differs from the
                // last one sent, starting from 0.
                odu_CompressorSpeed2 = value;
                if (odu_CompressorSpeed2_old != value)
                {
                    Odu_CompressorSpeed2Event?.Invoke(value);
                    odu_CompressorSpeed2_old = value;
                }
                OnPropertyChanged(nameof(Odu_CompressorSpeed2));
            }
        }

        /// <summary>
        /// Starts as null, so the first non-null reading raises OduHPSEvent.
        /// </summary>
        private string odu_HPS = null;
        public string Odu_HPS
        {
            get => odu_HPS;
            set
            {
                // A null value that differs from a non-null stored value makes Contains throw. A
                // null write while the field is still null is skipped.
                if (odu_HPS != value)
                {
                    // Any text containing OFF counts as open or off, and everything else,
                    // including an empty string, counts as tripped or on for the drawing. Unlike
                    // the valve setters, the raw text is kept as written.
                    if (value.Contains("OFF"))
                    {
                        // Contains compares ordinally and is case sensitive, so "OFF" gives false
                        // while "off" or "ON" gives true.
                        OduHPSEvent?.Invoke(false);
                    }
                    else
                    {
                        OduHPSEvent?.Invoke(true);
                    }
                }
                // The raw text is stored, so a later write equal to it raises nothing. Example:
                // "ON" then "ON" raises true once, while "ON" then "ON " raises true twice.
                odu_HPS = value;
                OnPropertyChanged(nameof(Odu_HPS));
            }
        }

        /// <summary>
        /// Same rule as Odu_HPS, raising OduLPSEvent: false for text containing OFF, true for any
        /// other changed text.
        /// </summary>
        private string odu_LPS = null;
        public string Odu_LPS
        {
            get => odu_LPS;
            set
            {
                if (odu_LPS != value)
                {
                    if (value.Contains("OFF"))
                    {
                        OduLPSEvent?.Invoke(false);
                    }
                    else
                    {
                        OduLPSEvent?.Invoke(true);
                    }
                }
                // ResetOduData does not touch this field, so the last switch text stays until a
                // different text arrives.
                odu_LPS = value;
                OnPropertyChanged(nameof(Odu_LPS));
            }
        }

        /// <summary>
        /// Display only. The value is stored and notified on every write, with no event.
        /// </summary>
        private double odu_PC = 0;
        public double Odu_PC
        {
            get => odu_PC;
            set
            {
                odu_PC = value;
                OnPropertyChanged(nameof(Odu_PC));
            }
        }

        private double odu_PE = 0;
        public double Odu_PE
        {
            get => odu_PE;
            set
            {
                odu_PE = value;
                OnPropertyChanged(nameof(Odu_PE));
            }
        }

        /// <summary>
        /// Display text with no event. It is null until first written and is not cleared by any
        /// reset method.
        /// </summary>
        private string odu_Heat = null;
        public string Odu_Heat
        {
            get => odu_Heat;
            set
            {
                odu_Heat = value;
                OnPropertyChanged(nameof(Odu_Heat));

            }
        }

        /// <summary>
        /// Same display-only text pattern as Odu_Heat.
        /// </summary>
        private string odu_St1 = null;
        public string Odu_St1
        {
            get => odu_St1;
            set
            {
                odu_St1 = value;
                OnPropertyChanged(nameof(Odu_St1));

            }
        }

        /// <summary>
        /// Same display-only text pattern as Odu_Heat.
        /// </summary>
        private string odu_St2 = null;
        public string Odu_St2
        {
            get => odu_St2;
            set
            {
                odu_St2 = value;
                OnPropertyChanged(nameof(Odu_St2));

            }
        }
        /// <summary>
        /// Diagram states that the cooling layout is drawn for. Callers check membership in this
        /// list, so a state left out here is not drawn as cooling.
        /// </summary>
        public List<SystemDiagramRunmode> SystemRunmode_cool = new List<SystemDiagramRunmode>() { SystemDiagramRunmode.制冷, SystemDiagramRunmode.主制冷, SystemDiagramRunmode.除湿 };
        #endregion

        #region 系统和AHU图，内机参数
        /// <summary>
        /// Starts at -1, so the unit counts as absent until its first address arrives. The first
        /// real address then raises presence true.
        /// </summary>
        private int idu_Address_1 = -1;
        /// <summary>
        /// Example: stored -1, a write of 5 raises true, a second 5 is silent, -1 raises false, a
        /// second -1 raises false again, and 5 raises true again. Any value other than -1,
        /// including -2, counts as present when it differs.
        /// </summary>
        public int Idu_Address_1
        {
            get => idu_Address_1;
            set
            {
                // An address of -1 means the indoor unit is absent. Presence true is raised only
                // when the address changes to a non-negative value, so a repeated poll of the same
                // address stays quiet.
                if (idu_Address_1 != value && value != -1)
                {
                    // Raised before the field is stored, so a handler reading Idu_Address_1 still
                    // sees the old address, for example -1 on first appearance.
                    Idu1IsExistEvent?.Invoke(true);
                }
                // Absence is raised on every write of -1, including repeats, so the unit is hidden
                // again even if a listener attached late.
                if (value == -1)
                {
                    Idu1IsExistEvent?.Invoke(false);
                }
                // Stored after both checks, so the next write compares against this address.
                idu_Address_1 = value;
                OnPropertyChanged(nameof(Idu_Address_1));
            }
        }

        /// <summary>
        /// Starts at None, which SetRunMode draws as off. The first defined mode raises
        /// IduRun1Event.
        /// </summary>
        private RunModeEnum idu_RunMode_1 = RunModeEnum.None;
        /// <summary>
        /// Raw mode for slot 1. SetRunMode sees the previous value because the setter calls it
        /// before storing.
        /// </summary>
        public RunModeEnum Idu_RunMode_1
        {
            get => idu_RunMode_1;
            set
            {
                // Example: stored None, a write of 主制热 raises IduRun1Event(主制热), and writing 主制热
                // again raises nothing.
                SetRunMode(IduRun1Event, idu_RunMode_1, value);
                idu_RunMode_1 = value;
                OnPropertyChanged(nameof(Idu_RunMode_1));
            }
        }

        /// <summary>
        /// Display only. It raises a property notice but no animation event.
        /// </summary>
        private int idu_FanSpeed_1 = 0;
        /// <summary>
        /// Display value only. No reset method writes it.
        /// </summary>
        public int Idu_FanSpeed_1
        {
            get => idu_FanSpeed_1;
            set
            {
                idu_FanSpeed_1 = value;
                OnPropertyChanged(nameof(Idu_FanSpeed_1));
            }
        }

        /// <summary>
        /// Starts at 0, so a first opening of 0 raises nothing. After ResetIduData it holds -1, so
        /// any real opening raises IduExv1Event.
        /// </summary>
        private double idu_Exv_1 = 0;
        /// <summary>
        /// Reads -1 after ResetIduData until the next reading arrives.
        /// </summary>
        public double Idu_Exv_1
        {
            get => idu_Exv_1;
            set
            {
                // Compares doubles exactly. A reading like 12.0 after 12 counts as no change, but
                // any tiny difference in the reading raises IduExv1Event.
                if (Idu_Exv_1 != value)
                {
                    // Receives the new opening while the field still holds the old one.
                    IduExv1Event?.Invoke(value);
                }
                idu_Exv_1 = value;
                OnPropertyChanged(nameof(Idu_Exv_1));
            }
        }

        /// <summary>
        /// Display-only temperature, like the T2, T2A and T2B values below. Each stores and
        /// notifies with no event.
        /// </summary>
        private double idu_T1_1 = 0;
        public double Idu_T1_1
        {
            get => idu_T1_1;
            set
            {
                idu_T1_1 = value;
                OnPropertyChanged(nameof(Idu_T1_1));
            }
        }

        private double idu_T2_1 = 0;
        public double Idu_T2_1
        {
            get => idu_T2_1;
            set
            {
                idu_T2_1 = value;
                OnPropertyChanged(nameof(Idu_T2_1));
            }
        }

        private double idu_T2A_1 = 0;
        public double Idu_T2A_1
        {
            get => idu_T2A_1;
            set
            {
                idu_T2A_1 = value;
                OnPropertyChanged(nameof(Idu_T2A_1));
            }
        }

        private double idu_T2B_1 = 0;
        public double Idu_T2B_1
        {
            get => idu_T2B_1;
            set
            {
                idu_T2B_1 = value;
                OnPropertyChanged(nameof(Idu_T2B_1));
            }
        }

        /// <summary>
        /// Starts at 0 and is not reset by any method, so a first rotate speed of 0 raises no fan
        /// event.
        /// </summary>
        private int idu_Rotate_speed_1 = 0;
        public int Idu_Rotate_speed_1
        {
            get => idu_Rotate_speed_1;
            set
            {
                // Only the rotate speed drives the fan animation event. Idu_FanSpeed_1 above is
                // display only and raises no event.
                if (idu_Rotate_speed_1 != value)
                {
                    // Example: stored 0, a write of 800 raises IduFanSpeed1Event(800), and writing
                    // 800 again raises nothing.
                    IduFanSpeed1Event?.Invoke(value);
                }
                idu_Rotate_speed_1 = value;
                OnPropertyChanged(nameof(Idu_Rotate_speed_1));
            }
        }

        /// <summary>
        /// Display value only, with no event and no reset.
        /// </summary>
        private int idu_Ms_Pipeorifice_1 = 0;
        public int Idu_Ms_Pipeorifice_1
        {
            get => idu_Ms_Pipeorifice_1;
            set
            {
                idu_Ms_Pipeorifice_1 = value;
                OnPropertyChanged(nameof(Idu_Ms_Pipeorifice_1));
            }
        }


        /// <summary>
        /// Slot 2 repeats slot 1: an address with the -1 presence rule, a run mode through
        /// SetRunMode, an opening compared exactly, and a rotate speed that drives the fan event.
        /// </summary>
        private int idu_Address_2 = -1;
        public int Idu_Address_2
        {
            get => idu_Address_2;
            set
            {
                // Any value other than -1 that differs from the stored one raises presence true,
                // even a move from one address to another.
                if (idu_Address_2 != value && value != -1)
                {
                    Idu2IsExistEvent?.Invoke(true);
                }
                if (value == -1)
                {
                    Idu2IsExistEvent?.Invoke(false);
                }
                idu_Address_2 = value;
                OnPropertyChanged(nameof(Idu_Address_2));
            }
        }

        private RunModeEnum idu_RunMode_2 = RunModeEnum.None;
        public RunModeEnum Idu_RunMode_2
        {
            get => idu_RunMode_2;
            set
            {
                // Passes the stored mode before it is replaced, as slot 1 does.
                SetRunMode(IduRun2Event, idu_RunMode_2, value);
                idu_RunMode_2 = value;
                OnPropertyChanged(nameof(Idu_RunMode_2));
            }
        }

        private int idu_FanSpeed_2 = 0;
        public int Idu_FanSpeed_2
        {
            get => idu_FanSpeed_2;
            set
            {
                idu_FanSpeed_2 = value;
                OnPropertyChanged(nameof(Idu_FanSpeed_2));
            }
        }

        /// <summary>
        /// Set to -1 by ResetIduData along with the other slots' openings.
        /// </summary>
        private double idu_Exv_2 = 0;
        public double Idu_Exv_2
        {
            get => idu_Exv_2;
            set
            {
                if (Idu_Exv_2 != value)
                {
                    IduExv2Event?.Invoke(value);
                }
                idu_Exv_2 = value;
                OnPropertyChanged(nameof(Idu_Exv_2));
            }
        }

        private double idu_T1_2 = 0;
        public double Idu_T1_2
        {
            get => idu_T1_2;
            set
            {
                idu_T1_2 = value;
                OnPropertyChanged(nameof(Idu_T1_2));
            }
        }

        private double idu_T2_2 = 0;
        public double Idu_T2_2
        {
            get => idu_T2_2;
            set
            {
                idu_T2_2 = value;
                OnPropertyChanged(nameof(Idu_T2_2));
            }
        }

        private double idu_T2A_2 = 0;
        public double Idu_T2A_2
        {
            get => idu_T2A_2;
            set
            {
                idu_T2A_2 = value;
                OnPropertyChanged(nameof(Idu_T2A_2));
            }
        }

        private double idu_T2B_2 = 0;
        public double Idu_T2B_2
        {
            get => idu_T2B_2;
            set
            {
                idu_T2B_2 = value;
                OnPropertyChanged(nameof(Idu_T2B_2));
            }
        }

        private int idu_Rotate_speed_2 = 0;
        public int Idu_Rotate_speed_2
        {
            get => idu_Rotate_speed_2;
            set
            {
                // Compares the field directly. The event carries the new speed.
                if (idu_Rotate_speed_2 != value)
                {
                    IduFanSpeed2Event?.Invoke(value);
                }
                idu_Rotate_speed_2 = value;
                OnPropertyChanged(nameof(Idu_Rotate_speed_2));
            }
        }

        private int idu_Ms_Pipeorifice_2 = 0;
        public int Idu_Ms_Pipeorifice_2
        {
            get => idu_Ms_Pipeorifice_2;
            set
            {
                idu_Ms_Pipeorifice_2 = value;
                OnPropertyChanged(nameof(Idu_Ms_Pipeorifice_2));
            }
        }


        /// <summary>
        /// Slot 3 follows the same pattern as slot 1, with its own Idu3 delegates.
        /// </summary>
        private int idu_Address_3 = -1;
        public int Idu_Address_3
        {
            get => idu_Address_3;
            set
            {
                // True is raised when the address changes to anything but -1. False is raised on
                // every -1 write.
                if (idu_Address_3 != value && value != -1)
                {
                    Idu3IsExistEvent?.Invoke(true);
                }
                if (value == -1)
                {
                    Idu3IsExistEvent?.Invoke(false);
                }
                idu_Address_3 = value;
                OnPropertyChanged(nameof(Idu_Address_3));
            }
        }

        private RunModeEnum idu_RunMode_3 = RunModeEnum.None;
        public RunModeEnum Idu_RunMode_3
        {
            get => idu_RunMode_3;
            set
            {
                // The stored mode is passed first so that a repeated mode raises nothing.
                SetRunMode(IduRun3Event, idu_RunMode_3, value);
                idu_RunMode_3 = value;
                OnPropertyChanged(nameof(Idu_RunMode_3));
            }
        }

        private int idu_FanSpeed_3 = 0;
        public int Idu_FanSpeed_3
        {
            get => idu_FanSpeed_3;
            set
            {
                idu_FanSpeed_3 = value;
                OnPropertyChanged(nameof(Idu_FanSpeed_3));
            }
        }

        private double idu_Exv_3 = 0;
        public double Idu_Exv_3
        {
            get => idu_Exv_3;
            set
            {
                // The exact double comparison means 0 after 0 is silent, while the -1 left by
                // ResetIduData makes any next opening raise IduExv3Event.
                if (Idu_Exv_3 != value)
                {
                    IduExv3Event?.Invoke(value);
                }
                idu_Exv_3 = value;
                OnPropertyChanged(nameof(Idu_Exv_3));
            }
        }

        private double idu_T1_3 = 0;
        public double Idu_T1_3
        {
            get => idu_T1_3;
            set
            {
                idu_T1_3 = value;
                OnPropertyChanged(nameof(Idu_T1_3));
            }
        }

        private double idu_T2_3 = 0;
        public double Idu_T2_3
        {
            get => idu_T2_3;
            set
            {
                idu_T2_3 = value;
                OnPropertyChanged(nameof(Idu_T2_3));
            }
        }

        private double idu_T2A_3 = 0;
        public double Idu_T2A_3
        {
            get => idu_T2A_3;
            set
            {
                idu_T2A_3 = value;
                OnPropertyChanged(nameof(Idu_T2A_3));
            }
        }

        private double idu_T2B_3 = 0;
        public double Idu_T2B_3
        {
            get => idu_T2B_3;
            set
            {
                idu_T2B_3 = value;
                OnPropertyChanged(nameof(Idu_T2B_3));
            }
        }

        private int idu_Rotate_speed_3 = 0;
        public int Idu_Rotate_speed_3
        {
            get => idu_Rotate_speed_3;
            set
            {
                // Raises IduFanSpeed3Event only on a change of rotate speed.
                if (idu_Rotate_speed_3 != value)
                {
                    IduFanSpeed3Event?.Invoke(value);
                }
                idu_Rotate_speed_3 = value;
                OnPropertyChanged(nameof(Idu_Rotate_speed_3));
            }
        }

        private int idu_Ms_Pipeorifice_3 = 0;
        public int Idu_Ms_Pipeorifice_3
        {
            get => idu_Ms_Pipeorifice_3;
            set
            {
                idu_Ms_Pipeorifice_3 = value;
                OnPropertyChanged(nameof(Idu_Ms_Pipeorifice_3));
            }
        }


        /// <summary>
        /// Slot 4 follows the same pattern as slot 1, with its own Idu4 delegates.
        /// </summary>
        private int idu_Address_4 = -1;
        public int Idu_Address_4
        {
            get => idu_Address_4;
            set
            {
                if (idu_Address_4 != value && value != -1)
                {
                    Idu4IsExistEvent?.Invoke(true);
                }
                if (value == -1)
                {
                    Idu4IsExistEvent?.Invoke(false);
                }
                idu_Address_4 = value;
                OnPropertyChanged(nameof(Idu_Address_4));
            }
        }

        private RunModeEnum idu_RunMode_4 = RunModeEnum.None;
        public RunModeEnum Idu_RunMode_4
        {
            get => idu_RunMode_4;
            set
            {
                // Maps the change through SetRunMode into IduRun4Event before storing the new raw
                // mode.
                SetRunMode(IduRun4Event, idu_RunMode_4, value);
                idu_RunMode_4 = value;
                OnPropertyChanged(nameof(Idu_RunMode_4));
            }
        }

        private int idu_FanSpeed_4 = 0;
        public int Idu_FanSpeed_4
        {
            get => idu_FanSpeed_4;
            set
            {
                idu_FanSpeed_4 = value;
                OnPropertyChanged(nameof(Idu_FanSpeed_4));
            }
        }

        private double idu_Exv_4 = 0;
        public double Idu_Exv_4
        {
            get => idu_Exv_4;
            set
            {
                // Raises IduExv4Event only when the opening differs from the stored double.
                if (Idu_Exv_4 != value)
                {
                    IduExv4Event?.Invoke(value);
                }
                idu_Exv_4 = value;
                OnPropertyChanged(nameof(Idu_Exv_4));
            }
        }

        private double idu_T1_4 = 0;
        public double Idu_T1_4
        {
            get => idu_T1_4;
            set
            {
                idu_T1_4 = value;
                OnPropertyChanged(nameof(Idu_T1_4));
            }
        }

        private double idu_T2_4 = 0;
        public double Idu_T2_4
        {
            get => idu_T2_4;
            set
            {
                idu_T2_4 = value;
                OnPropertyChanged(nameof(Idu_T2_4));
            }
        }

        private double idu_T2A_4 = 0;
        public double Idu_T2A_4
        {
            get => idu_T2A_4;
            set
            {
                idu_T2A_4 = value;
                OnPropertyChanged(nameof(Idu_T2A_4));
            }
        }

        private double idu_T2B_4 = 0;
        public double Idu_T2B_4
        {
            get => idu_T2B_4;
            set
            {
                idu_T2B_4 = value;
                OnPropertyChanged(nameof(Idu_T2B_4));
            }
        }

        private int idu_Rotate_speed_4 = 0;
        public int Idu_Rotate_speed_4
        {
            get => idu_Rotate_speed_4;
            set
            {
                if (idu_Rotate_speed_4 != value)
                {
                    // Raised with the new speed only when it differs from the stored one.
                    IduFanSpeed4Event?.Invoke(value);
                }
                idu_Rotate_speed_4 = value;
                OnPropertyChanged(nameof(Idu_Rotate_speed_4));
            }
        }

        private int idu_Ms_Pipeorifice_4 = 0;
        public int Idu_Ms_Pipeorifice_4
        {
            get => idu_Ms_Pipeorifice_4;
            set
            {
                idu_Ms_Pipeorifice_4 = value;
                OnPropertyChanged(nameof(Idu_Ms_Pipeorifice_4));
            }
        }


        /// <summary>
        /// Slot 5 follows the same pattern as slot 1, with its own Idu5 delegates.
        /// </summary>
        private int idu_Address_5 = -1;
        public int Idu_Address_5
        {
            get => idu_Address_5;
            set
            {
                if (idu_Address_5 != value && value != -1)
                {
                    Idu5IsExistEvent?.Invoke(true);
                }
                if (value == -1)
                {
                    Idu5IsExistEvent?.Invoke(false);
                }
                idu_Address_5 = value;
                OnPropertyChanged(nameof(Idu_Address_5));
            }
        }

        private RunModeEnum idu_RunMode_5 = RunModeEnum.None;
        public RunModeEnum Idu_RunMode_5
        {
            get => idu_RunMode_5;
            set
            {
                // Called with the stored mode before the assignment below, as in the other slots.
                SetRunMode(IduRun5Event, idu_RunMode_5, value);
                idu_RunMode_5 = value;
                OnPropertyChanged(nameof(Idu_RunMode_5));
            }
        }

        private int idu_FanSpeed_5 = 0;
        public int Idu_FanSpeed_5
        {
            get => idu_FanSpeed_5;
            set
            {
                idu_FanSpeed_5 = value;
                OnPropertyChanged(nameof(Idu_FanSpeed_5));
            }
        }

        private double idu_Exv_5 = 0;
        public double Idu_Exv_5
        {
            get => idu_Exv_5;
            set
            {
                if (Idu_Exv_5 != value)
                {
                    IduExv5Event?.Invoke(value);
                }
                idu_Exv_5 = value;
                OnPropertyChanged(nameof(Idu_Exv_5));
            }
        }

        private double idu_T1_5 = 0;
        public double Idu_T1_5
        {
            get => idu_T1_5;
            set
            {
                idu_T1_5 = value;
                OnPropertyChanged(nameof(Idu_T1_5));
            }
        }

        private double idu_T2_5 = 0;
        public double Idu_T2_5
        {
            get => idu_T2_5;
            set
            {
                idu_T2_5 = value;
                OnPropertyChanged(nameof(Idu_T2_5));
            }
        }

        private double idu_T2A_5 = 0;
        public double Idu_T2A_5
        {
            get => idu_T2A_5;
            set
            {
                idu_T2A_5 = value;
                OnPropertyChanged(nameof(Idu_T2A_5));
            }
        }

        private double idu_T2B_5 = 0;
        public double Idu_T2B_5
        {
            get => idu_T2B_5;
            set
            {
                idu_T2B_5 = value;
                OnPropertyChanged(nameof(Idu_T2B_5));
            }
        }

        private int idu_Rotate_speed_5 = 0;
        public int Idu_Rotate_speed_5
        {
            get => idu_Rotate_speed_5;
            set
            {
                if (idu_Rotate_speed_5 != value)
                {
                    IduFanSpeed5Event?.Invoke(value);
                }
                idu_Rotate_speed_5 = value;
                OnPropertyChanged(nameof(Idu_Rotate_speed_5));
            }
        }

        private int idu_Ms_Pipeorifice_5 = 0;

        /// <summary>
        /// Display value only, with no event and no reset.
        /// </summary>
        public int Idu_Ms_Pipeorifice_5
        {
            get => idu_Ms_Pipeorifice_5;
            set
            {
                idu_Ms_Pipeorifice_5 = value;
                OnPropertyChanged(nameof(Idu_Ms_Pipeorifice_5));
            }
        }


        /// <summary>
        /// Slot 6 follows the same pattern as slot 1, with its own Idu6 delegates.
        /// </summary>
        private int idu_Address_6 = -1;
        public int Idu_Address_6
        {
            get => idu_Address_6;
            set
            {
                if (idu_Address_6 != value && value != -1)
                {
                    Idu6IsExistEvent?.Invoke(true);
                }
                if (value == -1)
                {
                    Idu6IsExistEvent?.Invoke(false);
                }
                idu_Address_6 = value;
                OnPropertyChanged(nameof(Idu_Address_6));
            }
        }

        private RunModeEnum idu_RunMode_6 = RunModeEnum.None;
        public RunModeEnum Idu_RunMode_6
        {
            get => idu_RunMode_6;
            set
            {
                // Maps the change through SetRunMode into IduRun6Event.
                SetRunMode(IduRun6Event, idu_RunMode_6, value);
                idu_RunMode_6 = value;
                OnPropertyChanged(nameof(Idu_RunMode_6));
            }
        }

        private int idu_FanSpeed_6 = 0;
        public int Idu_FanSpeed_6
        {
            get => idu_FanSpeed_6;
            set
            {
                idu_FanSpeed_6 = value;
                OnPropertyChanged(nameof(Idu_FanSpeed_6));
            }
        }

        private double idu_Exv_6 = 0;
        public double Idu_Exv_6
        {
            get => idu_Exv_6;
            set
            {
                if (Idu_Exv_6 != value)
                {
                    // Receives the new opening while idu_Exv_6 still holds the old one.
                    IduExv6Event?.Invoke(value);
                }
                idu_Exv_6 = value;
                OnPropertyChanged(nameof(Idu_Exv_6));
            }
        }

        private double idu_T1_6 = 0;
        public double Idu_T1_6
        {
            get => idu_T1_6;
            set
            {
                idu_T1_6 = value;
                OnPropertyChanged(nameof(Idu_T1_6));
            }
        }

        private double idu_T2_6 = 0;
        public double Idu_T2_6
        {
            get => idu_T2_6;
            set
            {
                idu_T2_6 = value;
                OnPropertyChanged(nameof(Idu_T2_6));
            }
        }

        private double idu_T2A_6 = 0;
        public double Idu_T2A_6
        {
            get => idu_T2A_6;
            set
            {
                idu_T2A_6 = value;
                OnPropertyChanged(nameof(Idu_T2A_6));
            }
        }

        private double idu_T2B_6 = 0;
        public double Idu_T2B_6
        {
            get => idu_T2B_6;
            set
            {
                idu_T2B_6 = value;
                OnPropertyChanged(nameof(Idu_T2B_6));
            }
        }

        private int idu_Rotate_speed_6 = 0;
        public int Idu_Rotate_speed_6
        {
            get => idu_Rotate_speed_6;
            set
            {
                if (idu_Rotate_speed_6 != value)
                {
                    // Raised only when the rotate speed changes.
                    IduFanSpeed6Event?.Invoke(value);
                }
                idu_Rotate_speed_6 = value;
                OnPropertyChanged(nameof(Idu_Rotate_speed_6));
            }
        }

        private int idu_Ms_Pipeorifice_6 = 0;
        public int Idu_Ms_Pipeorifice_6
        {
            get => idu_Ms_Pipeorifice_6;
            set
            {
                idu_Ms_Pipeorifice_6 = value;
                OnPropertyChanged(nameof(Idu_Ms_Pipeorifice_6));
            }
        }
        #endregion

        #region 系统和AHU图，外机参数 v8增加参数
        /// <summary>
        /// Display only, raising a property notice and no animation event.
        /// </summary>
        private double odu_T82 = 0;
        public double Odu_T82
        {
            get => odu_T82;
            set
            {
                odu_T82 = value;
                OnPropertyChanged(nameof(Odu_T82));
            }
        }

        /// <summary>
        /// Display only, like Odu_T82.
        /// </summary>
        private double odu_TL2 = 0;
        public double Odu_TL2
        {
            get => odu_TL2;
            set
            {
                odu_TL2 = value;
                OnPropertyChanged(nameof(Odu_TL2));
            }
        }

        /// <summary>
        /// Same pattern as ExvA: the event fires before the store, only on change, and after
        /// ResetOduData on any reading.
        /// </summary>
        private int odu_ExvD = 0;
        public int Odu_ExvD
        {
            get => odu_ExvD;
            set
            {
                if (odu_ExvD != value)
                {
                    // Raised with the new value while the field still holds the old one.
                    OduExvDEvent?.Invoke(value);
                }
                odu_ExvD = value;
                OnPropertyChanged(nameof(Odu_ExvD));
            }
        }

        /// <summary>
        /// Same as Odu_ExvD, and ResetOduData sets it to -1.
        /// </summary>
        private int odu_ExvE = 0;
        public int Odu_ExvE
        {
            get => odu_ExvE;
            set
            {
                if (odu_ExvE != value)
                {
                    OduExvEEvent?.Invoke(value);
                }
                odu_ExvE = value;
                OnPropertyChanged(nameof(Odu_ExvE));
            }
        }

        /// <summary>
        /// Same ON/OFF rule as the other valves: text with a 1 means ON, the stored value is only
        /// ON or OFF, and a change to non-null text is required to avoid an exception.
        /// </summary>
        private string odu_Sv3 = null;
        public string Odu_Sv3
        {
            get => odu_Sv3;
            set
            {
                // Example: stored ON, a write of "1" differs from "ON", so OduSv3Event(true) is
                // raised again and ON is stored again.
                if (odu_Sv3 != value)
                {
                    if (value.Contains("1"))
                    {
                        OduSv3Event?.Invoke(true);
                        odu_Sv3 = "ON";
                    }
                    else
                    {
                        OduSv3Event?.Invoke(false);
                        odu_Sv3 = "OFF";
                    }
                }
                OnPropertyChanged(nameof(Odu_Sv3));
            }
        }

        /// <summary>
        /// Same valve rule, raising OduSv4BEvent. ResetOduData writes empty text here.
        /// </summary>
        private string odu_Sv4B = null;
        public string Odu_Sv4B
        {
            get => odu_Sv4B;
            set
            {
                if (odu_Sv4B != value)
                {
                    if (value.Contains("1"))
                    {
                        OduSv4BEvent?.Invoke(true);
                        odu_Sv4B = "ON";
                    }
                    else
                    {
                        OduSv4BEvent?.Invoke(false);

                        odu_Sv4B = "OFF";
                    }
                }
                OnPropertyChanged(nameof(Odu_Sv4B));
            }
        }

        /// <summary>
        /// Same valve rule, raising OduSv4CEvent. ResetOduData writes empty text here.
        /// </summary>
        private string odu_Sv4C = null;
        public string Odu_Sv4C
        {
            get => odu_Sv4C;
            set
            {
                if (odu_Sv4C != value)
                {
                    if (value.Contains("1"))
                    {
                        OduSv4CEvent?.Invoke(true);
                        odu_Sv4C = "ON";
                    }
                    else
                    {
                        OduSv4CEvent?.Invoke(false);
                        odu_Sv4C = "OFF";
                    }
                }
                OnPropertyChanged(nameof(Odu_Sv4C));
            }
        }

        #endregion

        #region 系统和AHU图，MS参数
        /// <summary>
        /// The switch-box temperatures and pressures below are display only: they store and notify,
        /// with no event and no reset.
        /// </summary>
        private double ms_Tm1 = 0;
        public double Ms_Tm1
        {
            get => ms_Tm1;
            set
            {
                ms_Tm1 = value;
                OnPropertyChanged(nameof(Ms_Tm1));
            }
        }

        private double ms_Tm2 = 0;
        public double Ms_Tm2
        {
            get => ms_Tm2;
            set
            {
                ms_Tm2 = value;
                OnPropertyChanged(nameof(Ms_Tm2));
            }
        }

        private double ms_Tm4 = 0;
        public double Ms_Tm4
        {
            get => ms_Tm4;
            set
            {
                ms_Tm4 = value;
                OnPropertyChanged(nameof(Ms_Tm4));
            }
        }

        /// <summary>
        /// Display-only pressure, stored and notified on every write.
        /// </summary>
        private double ms_Ps1 = 0;
        public double Ms_Ps1
        {
            get => ms_Ps1;
            set
            {
                ms_Ps1 = value;
                OnPropertyChanged(nameof(Ms_Ps1));
            }
        }

        private double ms_Ps2 = 0;
        public double Ms_Ps2
        {
            get => ms_Ps2;
            set
            {
                ms_Ps2 = value;
                OnPropertyChanged(nameof(Ms_Ps2));
            }
        }

        private double ms_Ps3 = 0;
        public double Ms_Ps3
        {
            get => ms_Ps3;
            set
            {
                ms_Ps3 = value;
                OnPropertyChanged(nameof(Ms_Ps3));
            }
        }

        /// <summary>
        /// Set to -1 directly by ResetOduData, so the next reading always raises MsExv1Event.
        /// </summary>
        private int ms_Exv1 = 0;
        public int Ms_Exv1
        {
            get => ms_Exv1;
            set
            {
                // Example: after ResetOduData the field is -1, so a reading of 0 raises
                // MsExv1Event(0).
                if (ms_Exv1 != value)
                {
                    MsExv1Event?.Invoke(value);
                }
                ms_Exv1 = value;
                OnPropertyChanged(nameof(Ms_Exv1));
            }
        }

        /// <summary>
        /// Same change-only rule, and also set to -1 by ResetOduData.
        /// </summary>
        private int ms_Exv2 = 0;
        public int Ms_Exv2
        {
            get => ms_Exv2;
            set
            {
                if (ms_Exv2 != value)
                {
                    MsExv2Event?.Invoke(value);
                }
                ms_Exv2 = value;
                OnPropertyChanged(nameof(Ms_Exv2));
            }
        }

        private int ms_Exv3 = 0;
        public int Ms_Exv3
        {
            get => ms_Exv3;
            set
            {
                if (ms_Exv3 != value)
                {
                    MsExv3Event?.Invoke(value);
                }
                ms_Exv3 = value;
                OnPropertyChanged(nameof(Ms_Exv3));
            }
        }

        /// <summary>
        /// Uses the same 1-means-ON rule and ON/OFF normalisation as the outdoor valves.
        /// </summary>
        private string ms_SVMC1 = null;
        public string Ms_SVMC1
        {
            get => ms_SVMC1;
            set
            {
                // After ResetOduData the field holds empty text, so a write of empty text is
                // skipped with no event, while "0" raises false and stores OFF.
                if (ms_SVMC1 != value)
                {
                    if (value.Contains("1"))
                    {
                        MsSvMC1Event?.Invoke(true);
                        ms_SVMC1 = "ON";
                    }
                    else
                    {
                        MsSvMC1Event?.Invoke(false);
                        ms_SVMC1 = "OFF";
                    }
                }
                OnPropertyChanged(nameof(Ms_SVMC1));
            }
        }

        /// <summary>
        /// Set to -1 directly by ResetIduData, so the next reading always raises MsExvC1Event.
        /// </summary>
        private int ms_ExvC1 = 0;
        public int Ms_ExvC1
        {
            get => ms_ExvC1;
            set
            {
                // Example: ResetIduData leaves -1, so a reading of 0 raises MsExvC1Event(0) and
                // stores 0.
                if (ms_ExvC1 != value)
                {
                    MsExvC1Event?.Invoke(value);
                }
                ms_ExvC1 = value;
                OnPropertyChanged(nameof(Ms_ExvC1));
            }
        }

        /// <summary>
        /// Same change-only rule as Ms_ExvC1, and also set to -1 by ResetIduData.
        /// </summary>
        private int ms_ExvD1 = 0;
        public int Ms_ExvD1
        {
            get => ms_ExvD1;
            set
            {
                if (ms_ExvD1 != value)
                {
                    MsExvD1Event?.Invoke(value);
                }
                ms_ExvD1 = value;
                OnPropertyChanged(nameof(Ms_ExvD1));
            }
        }

        private int ms_ExvC2 = 0;
        public int Ms_ExvC2
        {
            get => ms_ExvC2;
            set
            {
                if (ms_ExvC2 != value)
                {
                    MsExvC2Event?.Invoke(value);
                }
                ms_ExvC2 = value;
                OnPropertyChanged(nameof(Ms_ExvC2));
            }
        }

        private int ms_ExvD2 = 0;
        public int Ms_ExvD2
        {
            get => ms_ExvD2;
            set
            {
                if (ms_ExvD2 != value)
                {
                    MsExvD2Event?.Invoke(value);
                }
                ms_ExvD2 = value;
                OnPropertyChanged(nameof(Ms_ExvD2));
            }
        }

        /// <summary>
        /// Same change-only rule as the other C and D valves.
        /// </summary>
        private int ms_ExvC3 = 0;
        public int Ms_ExvC3
        {
            get => ms_ExvC3;
            set
            {
                if (ms_ExvC3 != value)
                {
                    MsExvC3Event?.Invoke(value);
                }
                ms_ExvC3 = value;
                OnPropertyChanged(nameof(Ms_ExvC3));
            }
        }

        private int ms_ExvD3 = 0;
        public int Ms_ExvD3
        {
            get => ms_ExvD3;
            set
            {
                if (ms_ExvD3 != value)
                {
                    MsExvD3Event?.Invoke(value);
                }
                ms_ExvD3 = value;
                OnPropertyChanged(nameof(Ms_ExvD3));
            }
        }

        /// <summary>
        /// Same change-only rule, and also set to -1 by ResetIduData.
        /// </summary>
        private int ms_ExvC4 = 0;
        public int Ms_ExvC4
        {
            get => ms_ExvC4;
            set
            {
                if (ms_ExvC4 != value)
                {
                    MsExvC4Event?.Invoke(value);
                }
                ms_ExvC4 = value;
                OnPropertyChanged(nameof(Ms_ExvC4));
            }
        }

        private int ms_ExvD4 = 0;
        public int Ms_ExvD4
        {
            get => ms_ExvD4;
            set
            {
                if (ms_ExvD4 != value)
                {
                    MsExvD4Event?.Invoke(value);
                }
                ms_ExvD4 = value;
                OnPropertyChanged(nameof(Ms_ExvD4));
            }
        }
        #endregion

        #region 系统和AHU图，F-MS参数
        /// <summary>
        /// Starts at 0, unlike the indoor units that start at -1. A first write of 0 therefore
        /// raises no presence event, while any other non-negative address raises true.
        /// </summary>
        private int ms_F_Address = 0;
        /// <summary>
        /// Not written by any reset method, so presence events for the F-MS box come only from
        /// address changes or -1 writes.
        /// </summary>
        public int Ms_F_Address
        {
            get => ms_F_Address;
            set
            {
                // Follows the same -1 absence rule as the indoor unit addresses.
                if (ms_F_Address != value && value != -1)
                {
                    // Example: stored 0, a write of 3 raises true, and a later 0 also raises true,
                    // since 0 differs from 3 and is not -1.
                    Ms_F_IsExistEvent?.Invoke(true);
                }
                if (value == -1)
                {
                    Ms_F_IsExistEvent?.Invoke(false);
                }
                ms_F_Address = value;
                OnPropertyChanged(nameof(Ms_F_Address));
            }
        }

        /// <summary>
        /// Display-only F-MS temperature, with no event.
        /// </summary>
        private double ms_F_Tm2 = 0;
        public double Ms_F_Tm2
        {
            get => ms_F_Tm2;
            set
            {
                ms_F_Tm2 = value;
                OnPropertyChanged(nameof(Ms_F_Tm2));
            }
        }

        private double ms_F_Tm3 = 0;
        public double Ms_F_Tm3
        {
            get => ms_F_Tm3;
            set
            {
                ms_F_Tm3 = value;
                OnPropertyChanged(nameof(Ms_F_Tm3));
            }
        }

        private double ms_F_Tm4 = 0;
        public double Ms_F_Tm4
        {
            get => ms_F_Tm4;
            set
            {
                ms_F_Tm4 = value;
                OnPropertyChanged(nameof(Ms_F_Tm4));
            }
        }

        /// <summary>
        /// Set to -1 by ResetIduData, not by ResetOduData, together with the F-MS C and D valves.
        /// </summary>
        private int ms_F_Exv2 = 0;
        public int Ms_F_Exv2
        {
            get => ms_F_Exv2;
            set
            {
                if (ms_F_Exv2 != value)
                {
                    Ms_F_Exv2Event?.Invoke(value);
                }
                ms_F_Exv2 = value;
                OnPropertyChanged(nameof(Ms_F_Exv2));
            }
        }

        /// <summary>
        /// Same change-only rule. The event carries the new opening before it is stored.
        /// </summary>
        private int ms_F_ExvC1 = 0;
        public int Ms_F_ExvC1
        {
            get => ms_F_ExvC1;
            set
            {
                if (ms_F_ExvC1 != value)
                {
                    Ms_F_ExvC1Event?.Invoke(value);
                }
                ms_F_ExvC1 = value;
                OnPropertyChanged(nameof(Ms_F_ExvC1));
            }
        }

        private int ms_F_ExvD1 = 0;
        public int Ms_F_ExvD1
        {
            get => ms_F_ExvD1;
            set
            {
                if (ms_F_ExvD1 != value)
                {
                    Ms_F_ExvD1Event?.Invoke(value);
                }
                ms_F_ExvD1 = value;
                OnPropertyChanged(nameof(Ms_F_ExvD1));
            }
        }

        private int ms_F_ExvC2 = 0;
        public int Ms_F_ExvC2
        {
            get => ms_F_ExvC2;
            set
            {
                if (ms_F_ExvC2 != value)
                {
                    Ms_F_ExvC2Event?.Invoke(value);
                }
                ms_F_ExvC2 = value;
                OnPropertyChanged(nameof(Ms_F_ExvC2));
            }
        }

        private int ms_F_ExvD2 = 0;
        public int Ms_F_ExvD2
        {
            get => ms_F_ExvD2;
            set
            {
                if (ms_F_ExvD2 != value)
                {
                    Ms_F_ExvD2Event?.Invoke(value);
                }
                ms_F_ExvD2 = value;
                OnPropertyChanged(nameof(Ms_F_ExvD2));
            }
        }
        #endregion
        /// <summary>
        /// Holds the enum's default until first set, so the first write of that default raises no
        /// event.
        /// </summary>
        private model.CommonEnum.CommonOpenEnum sys_enthalpy;
        public model.CommonEnum.CommonOpenEnum Sys_Enthalpy
        {
            get => sys_enthalpy;
            set
            {
                // The event fires only when the state changes, with true only for Open. Any other
                // enum value reports false. The second assignment below leaves the same value in
                // place.
                if (sys_enthalpy != value)
                {
                    sys_enthalpy = value;
                    // The argument is true only for CommonOpenEnum.ON. The field is already
                    // updated here, so a handler reading Sys_Enthalpy sees the new state.
                    Sys_EnthalpyEvent?.Invoke(value == model.CommonEnum.CommonOpenEnum.ON);
                }
                // Also reached when the value is unchanged, so the notice below fires on every
                // write.
                sys_enthalpy = value;
                OnPropertyChanged(nameof(Sys_Enthalpy));
            }
        }

        /// <summary>
        /// The label text is shown as set, with no event. It may be null until assigned.
        /// </summary>
        private string ms_ExvC1_Name = null;
        public string Ms_ExvC1_Name
        {
            get => ms_ExvC1_Name;
            set
            {
                // Stored as given, including null, with no comparison.
                ms_ExvC1_Name = value;
                OnPropertyChanged(nameof(Ms_ExvC1_Name));
            }
        }

        private string ms_ExvD1_Name = null;
        public string Ms_ExvD1_Name
        {
            get => ms_ExvD1_Name;
            set
            {
                ms_ExvD1_Name = value;
                OnPropertyChanged(nameof(Ms_ExvD1_Name));
            }
        }

        private string ms_ExvC2_Name = null;
        public string Ms_ExvC2_Name
        {
            get => ms_ExvC2_Name;
            set
            {
                ms_ExvC2_Name = value;
                OnPropertyChanged(nameof(Ms_ExvC2_Name));
            }
        }

        private string ms_ExvD2_Name = null;
        public string Ms_ExvD2_Name
        {
            get => ms_ExvD2_Name;
            set
            {
                ms_ExvD2_Name = value;
                OnPropertyChanged(nameof(Ms_ExvD2_Name));
            }
        }

        private string ms_ExvC3_Name = null;
        public string Ms_ExvC3_Name
        {
            get => ms_ExvC3_Name;
            set
            {
                ms_ExvC3_Name = value;
                OnPropertyChanged(nameof(Ms_ExvC3_Name));
            }
        }

        private string ms_ExvD3_Name = null;
        public string Ms_ExvD3_Name
        {
            get => ms_ExvD3_Name;
            set
            {
                ms_ExvD3_Name = value;
                OnPropertyChanged(nameof(Ms_ExvD3_Name));
            }
        }

        private string ms_ExvC4_Name = null;
        public string Ms_ExvC4_Name
        {
            get => ms_ExvC4_Name;
            set
            {
                ms_ExvC4_Name = value;
                OnPropertyChanged(nameof(Ms_ExvC4_Name));
            }
        }

        private string ms_ExvD4_Name = null;
        public string Ms_ExvD4_Name
        {
            get => ms_ExvD4_Name;
            set
            {
                ms_ExvD4_Name = value;
                OnPropertyChanged(nameof(Ms_ExvD4_Name));
            }
        }

        /// <summary>
        /// Same label pattern as the switch-box names, for the F-MS valves.
        /// </summary>
        private string ms_F_ExvC1_Name = null;
        public string Ms_F_ExvC1_Name
        {
            get => ms_F_ExvC1_Name;
            set
            {
                ms_F_ExvC1_Name = value;
                OnPropertyChanged(nameof(Ms_F_ExvC1_Name));
            }
        }

        private string ms_F_ExvD1_Name = null;
        public string Ms_F_ExvD1_Name
        {
            get => ms_F_ExvD1_Name;
            set
            {
                ms_F_ExvD1_Name = value;
                OnPropertyChanged(nameof(Ms_F_ExvD1_Name));
            }
        }

        private string ms_F_ExvC2_Name = null;
        public string Ms_F_ExvC2_Name
        {
            get => ms_F_ExvC2_Name;
            set
            {
                ms_F_ExvC2_Name = value;
                OnPropertyChanged(nameof(Ms_F_ExvC2_Name));
            }
        }

        private string ms_F_ExvD2_Name = null;
        public string Ms_F_ExvD2_Name
        {
            get => ms_F_ExvD2_Name;
            set
            {
                ms_F_ExvD2_Name = value;
                OnPropertyChanged(nameof(Ms_F_ExvD2_Name));
            }
        }


        /// <summary>
        /// The merge event fires only when the flag flips, so setting the same value twice raises
        /// it once.
        /// </summary>
        private bool ms_Merge_1 = false;
        /// <summary>
        /// ResetMs_Merge writes false through this setter, so a flag that was true raises
        /// Ms_Merge_1Event(false).
        /// </summary>
        public bool Ms_Merge_1
        {
            get => ms_Merge_1;
            set
            {
                if (ms_Merge_1 != value)
                {
                    Ms_Merge_1Event?.Invoke(value);
                }

                // Stored after the event, so a handler reading Ms_Merge_1 still sees the old flag.
                ms_Merge_1 = value;
                OnPropertyChanged(nameof(Ms_Merge_1));
            }
        }

        /// <summary>
        /// Same flip-only rule as Ms_Merge_1, with its own delegate.
        /// </summary>
        private bool ms_Merge_2 = false;
        public bool Ms_Merge_2
        {
            get => ms_Merge_2;
            set
            {
                if (ms_Merge_2 != value)
                {
                    Ms_Merge_2Event?.Invoke(value);
                }
                ms_Merge_2 = value;
                OnPropertyChanged(nameof(Ms_Merge_2));
            }
        }

        private bool ms_Merge_3 = false;
        public bool Ms_Merge_3
        {
            get => ms_Merge_3;
            set
            {
                if (ms_Merge_3 != value)
                {
                    Ms_Merge_3Event?.Invoke(value);
                }
                ms_Merge_3 = value;
                OnPropertyChanged(nameof(Ms_Merge_3));
            }
        }

        private bool ms_Merge_4 = false;
        public bool Ms_Merge_4
        {
            get => ms_Merge_4;
            set
            {
                if (ms_Merge_4 != value)
                {
                    Ms_Merge_4Event?.Invoke(value);
                }
                ms_Merge_4 = value;
                OnPropertyChanged(nameof(Ms_Merge_4));
            }
        }

        private bool ms_Merge_5 = false;
        public bool Ms_Merge_5
        {
            get => ms_Merge_5;
            set
            {
                if (ms_Merge_5 != value)
                {
                    Ms_Merge_5Event?.Invoke(value);
                }
                ms_Merge_5 = value;
                OnPropertyChanged(nameof(Ms_Merge_5));
            }
        }

        private bool ms_Merge_6 = false;
        public bool Ms_Merge_6
        {
            get => ms_Merge_6;
            set
            {
                if (ms_Merge_6 != value)
                {
                    Ms_Merge_6Event?.Invoke(value);
                }
                ms_Merge_6 = value;
                OnPropertyChanged(nameof(Ms_Merge_6));
            }
        }

        /// <summary>
        /// 重置 IDU EXV数据
        /// </summary>
        public void ResetIduData()
        {
            // Fields are written instead of properties, so no notice fires. Bound views keep
            // showing the last opening until fresh data comes in.
            ms_ExvC1 = -1;
            // Example: ms_ExvD1 held 240, and after this call a reading of 240 raises
            // MsExvD1Event(240) again.
            ms_ExvD1 = -1;
            ms_ExvC2 = -1;
            ms_ExvD2 = -1;
            ms_ExvC3 = -1;
            ms_ExvD3 = -1;

            ms_ExvC4 = -1;
            ms_ExvD4 = -1;
            // The F-MS valves are reset here with the indoor openings, not by ResetOduData.
            ms_F_ExvC1 = -1;
            ms_F_ExvD1 = -1;

            ms_F_ExvC2 = -1;
            ms_F_ExvD2 = -1;
            ms_F_Exv2 = -1;
            // The idu_Exv fields are doubles, so -1 is stored as -1.0. Any later opening,
            // including 0, compares unequal and raises that slot's IduExv event.
            idu_Exv_1 = -1;

            idu_Exv_2 = -1;
            idu_Exv_3 = -1;
            idu_Exv_4 = -1;
            idu_Exv_5 = -1;

            idu_Exv_6 = -1;
        }
        /// <summary>
        /// 重置 合流 数据
        /// </summary>
        public void ResetMs_Merge()
        {
            // Each flag goes through its setter, so listeners are told about any merge that was
            // showing.
            Ms_Merge_1 = false;
            // Example: if only Ms_Merge_3 was true, this call raises Ms_Merge_3Event(false) once.
            // The other flags raise no event, but each still raises its notice.
            Ms_Merge_2 = false;
            Ms_Merge_3 = false;
            Ms_Merge_4 = false;

            Ms_Merge_5 = false;
            Ms_Merge_6 = false;
        }
        /// <summary>
        /// 重置 OUD 数据
        /// </summary>
        public void ResetOduData()
        {
            // Written to the fields directly, so no valve event or notice fires now. Example: ExvA
            // was 120, the reset puts -1, and the next reading of 120 raises OduExvAEvent(120).
            odu_ExvA = -1;
            odu_ExvB = -1;
            odu_ExvC = -1;
            odu_ExvD = -1;

            odu_ExvE = -1;
            // Switch-box valves 1 to 3 are reset here, while its C and D valves are reset by
            // ResetIduData.
            ms_Exv1 = -1;
            ms_Exv2 = -1;
            ms_Exv3 = -1;

            // Written to the field directly, so no SVMC1 event or notice is raised here. The next
            // real value then differs from the empty text and raises MsSvMC1Event.
            ms_SVMC1 = "";
            // Goes through the setter, which has no 1 in the empty text. This raises each valve
            // event with false and stores OFF, so the drawing shows every valve closed right away.
            Odu_Sv3 = "";
            // Example: with Odu_Sv4 stored as ON, this write raises OduSv4Event(false) and stores
            // OFF.
            Odu_Sv4 = "";
            Odu_Sv4B = "";

            Odu_Sv4C = "";
            // Odu_Sv4 is written a second time here. The field already holds OFF, so this write
            // differs from it and raises OduSv4Event(false) again.
            Odu_Sv4 = "";
            // The remaining valves take the same path. A valve still null before its first reading
            // also gets false and OFF here, since empty text differs from null.
            Odu_Sv5 = "";
            Odu_Sv6 = "";

            Odu_Sv7 = "";
            Odu_Sv8A = "";
            Odu_Sv8B = "";
        }
        #region 运行模式
        /// <summary>
        /// Turns a run-mode change into one diagram state and passes it to the given action.
        /// Nothing is raised when the old and new modes are equal, so callers must pass the stored
        /// mode before they overwrite it. The action may be null.
        /// </summary>
        public void SetRunMode(Action<SystemDiagramRunmode> action, RunModeEnum oldRunMode, RunModeEnum newRunMode)
        {
            // Compares raw modes, so two raw modes that map to the same diagram state still call
            // the action again. Example: stored 清爽, new 强制制冷 raises 制冷 again.
            if (oldRunMode != newRunMode)
            {
                switch (newRunMode)
                {
                    // Example: an indoor slot at None moves to 关机. The raw modes differ, so 关机 is
                    // raised even though None is also drawn as off.
                    case RunModeEnum.关机:
                        action?.Invoke(SystemDiagramRunmode.关机);
                        break;

                    // All six modes share one animation. For example, a unit going from cold to
                    // defrost raises nothing new visually, because both report 制冷. It still
                    // raises a second 制冷 notice, because the two raw modes differ.
                    case RunModeEnum.送风_免费制冷:
                    case RunModeEnum.制冷_热交换:
                    case RunModeEnum.Defrost:
                    case RunModeEnum.除湿_排风:
                    case RunModeEnum.清爽:
                    case RunModeEnum.强制制冷:
                        action?.Invoke(SystemDiagramRunmode.制冷);
                        break;

                    // This is the only raw mode mapped to the 制热 diagram state.
                    case RunModeEnum.制热_旁通:
                        action?.Invoke(SystemDiagramRunmode.制热);
                        break;

                    case RunModeEnum.主制热:
                        action?.Invoke(SystemDiagramRunmode.主制热);
                        break;

                    case RunModeEnum.主制冷:
                        action?.Invoke(SystemDiagramRunmode.主制冷);
                        break;

                    // Hot-water mode is drawn the same as off.
                    case RunModeEnum.制热水:
                        action?.Invoke(SystemDiagramRunmode.关机);
                        break;

                    // Every mode not listed above, including None, is drawn as off.
                    default:
                        // Example: stored 主制冷, new None raises 关机.
                        action?.Invoke(SystemDiagramRunmode.关机);
                        break;
                }
            }
        }

        /// <summary>
        /// Notify only. No animation event is tied to this flag.
        /// </summary>
        private bool defrostingState = false;
        /// <summary>
        /// Stored and notified on every write. SetRunMode does not read it.
        /// </summary>
        public bool DefrostingState
        {
            get => defrostingState;
            set
            {
                defrostingState = value;
                OnPropertyChanged(nameof(DefrostingState));
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// Plain delegate fields, not events, so any holder can replace or clear the handler list.
        /// Each setter reads the field once through ?. and skips the call when it is null.
        /// </summary>
        public Action<int> OduFanSpeed1Event;
        /// <summary>
        /// Raised by Odu_FanSpeed2 with the new speed, only when it differs from the stored one.
        /// </summary>
        public Action<int> OduFanSpeed2Event;
        /// <summary>
        /// Receives only diagram states produced by SetRunMode, never a raw RunModeEnum.
        /// </summary>
        public Action<SystemDiagramRunmode> OduRunEvent;
        /// <summary>
        /// Carries the new compressor speed. It is raised only when that speed differs from the
        /// last value sent, which starts at 0.
        /// </summary>
        public Action<int> Odu_CompressorSpeed1Event;
        public Action<int> Odu_CompressorSpeed2Event;
        /// <summary>
        /// Carries true when the written text contained a 1 and false otherwise. ResetOduData
        /// raises it with false.
        /// </summary>
        public Action<bool> OduSv4Event;
        public Action<bool> OduSv5Event;
        public Action<bool> OduSv6Event;
        public Action<bool> OduSv7Event;

        public Action<bool> OduSv8AEvent;
        public Action<bool> OduSv8BEvent;
        public Action<bool> OduSv3Event;
        public Action<bool> OduSv4BEvent;
        public Action<bool> OduSv4CEvent;
        /// <summary>
        /// Carry the new opening as int before the field is stored. A reading after ResetOduData
        /// raises them even if the value equals the one before the reset.
        /// </summary>
        public Action<int> OduExvAEvent;

        public Action<int> OduExvBEvent;
        public Action<int> OduExvCEvent;
        public Action<int> OduExvDEvent;
        public Action<int> OduExvEEvent;
        /// <summary>
        /// Carries false when the written text contains OFF, and true for any other changed text.
        /// </summary>
        public Action<bool> OduHPSEvent;

        public Action<bool> OduLPSEvent;

        /// <summary>
        /// Carries true only when Sys_Enthalpy changes to CommonOpenEnum.ON.
        /// </summary>
        public Action<bool> Sys_EnthalpyEvent;

        /// <summary>
        /// Carry the new flag on each change. ResetMs_Merge raises false for any flag that was
        /// true.
        /// </summary>
        public Action<bool> Ms_Merge_1Event;
        public Action<bool> Ms_Merge_2Event;
        public Action<bool> Ms_Merge_3Event;
        public Action<bool> Ms_Merge_4Event;
        public Action<bool> Ms_Merge_5Event;
        public Action<bool> Ms_Merge_6Event;
        /// <summary>
        /// Switch-box valve events 1 to 3 fire on change, and again after ResetOduData sets their
        /// fields to -1.
        /// </summary>
        public Action<int> MsExv1Event;

        public Action<int> MsExv2Event;
        public Action<int> MsExv3Event;
        /// <summary>
        /// The C and D valve events fire on change, and again after ResetIduData sets their fields
        /// to -1.
        /// </summary>
        public Action<int> MsExvC1Event;
        public Action<int> MsExvD1Event;
        public Action<int> MsExvC2Event;
        public Action<int> MsExvD2Event;
        public Action<int> MsExvC3Event;
        public Action<int> MsExvD3Event;
        public Action<int> MsExvC4Event;
        public Action<int> MsExvD4Event;
        /// <summary>
        /// ResetOduData does not raise it, because it writes the field directly. The next changed
        /// reading does.
        /// </summary>
        public Action<bool> MsSvMC1Event;
        /// <summary>
        /// Presence of the F-MS box, driven by Ms_F_Address with the -1 rule.
        /// </summary>
        public Action<bool> Ms_F_IsExistEvent;
        /// <summary>
        /// F-MS valve events fire on change, and again after ResetIduData.
        /// </summary>
        public Action<int> Ms_F_Exv2Event;

        public Action<int> Ms_F_ExvC1Event;
        public Action<int> Ms_F_ExvD1Event;
        public Action<int> Ms_F_ExvC2Event;
        public Action<int> Ms_F_ExvD2Event;
        /// <summary>
        /// Driven by Idu_Rotate_speed_n, not by Idu_FanSpeed_n.
        /// </summary>
        public Action<int> IduFanSpeed1Event;
        public Action<int> IduFanSpeed2Event;
        public Action<int> IduFanSpeed3Event;
        public Action<int> IduFanSpeed4Event;
        public Action<int> IduFanSpeed5Event;
        public Action<int> IduFanSpeed6Event;
        /// <summary>
        /// Receive the mapped state from SetRunMode when a slot's raw mode changes.
        /// </summary>
        public Action<SystemDiagramRunmode> IduRun1Event;
        public Action<SystemDiagramRunmode> IduRun2Event;
        public Action<SystemDiagramRunmode> IduRun3Event;

        public Action<SystemDiagramRunmode> IduRun4Event;
        public Action<SystemDiagramRunmode> IduRun5Event;
        public Action<SystemDiagramRunmode> IduRun6Event;
        /// <summary>
        /// Receives the opening as a double, unlike the outdoor and switch-box valve events, which
        /// take int.
        /// </summary>
        public Action<double> IduExv1Event;
        public Action<double> IduExv2Event;
        public Action<double> IduExv3Event;
        public Action<double> IduExv4Event;
        public Action<double> IduExv5Event;
        public Action<double> IduExv6Event;

        /// <summary>
        /// True means the unit at that slot now has an address. False is raised on every write of
        /// -1.
        /// </summary>
        public Action<bool> Idu1IsExistEvent;
        /// <summary>
        /// Slots 2 to 6 follow the slot 1 rule: true on a change to an address other than -1, and
        /// false on each -1 write.
        /// </summary>
        public Action<bool> Idu2IsExistEvent;
        public Action<bool> Idu3IsExistEvent;
        public Action<bool> Idu4IsExistEvent;
        public Action<bool> Idu5IsExistEvent;
        public Action<bool> Idu6IsExistEvent;
        #endregion
    }
}
