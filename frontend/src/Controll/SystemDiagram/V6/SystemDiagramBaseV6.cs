/*
 * Holds the live readings of one outdoor unit and up to three indoor units as bindable properties,
 * and turns selected changes into callbacks for whatever draws the diagram. Each setter stores its
 * value and then calls OnPropertyChanged with the property name, whether or not the value changed.
 * Some setters first compare the incoming value with the stored one and, on a difference, invoke
 * one of the public Action fields. Run modes go through SetRunMode, on/off strings are reduced to
 * a bool, and speeds and valve openings are passed through as numbers. Indoor unit presence is
 * signalled by the address properties, where -1 means absent. Every callback runs before the
 * backing field is written, so a handler that reads the property back still sees the previous
 * value.
 */
using model;
using System;

namespace frontend.Controll.SystemDiagram.V6
{
    public abstract class SystemDiagramBaseV6 : SystemDiagramBase
    {
        /// <summary>
        /// Outdoor unit callbacks. These are public delegate fields rather than events, so a
        /// subscriber that assigns with = replaces any earlier handler, while += chains them. Each
        /// is invoked with ?. so an unset field simply skips the notification. Speeds and ExvB/ExvC
        /// carry the new number, the Sv and HPS callbacks carry the on/off result of their string,
        /// and OduRunEvent carries the new run mode.
        /// </summary>
        public Action<int> OduFanSpeed1Event;
        public Action<int> OduFanSpeed2Event;
        public Action<SystemDiagramRunmode> OduRunEvent;
        public Action<int> Odu_CompressorSpeed1Event;
        public Action<int> Odu_CompressorSpeed2Event;
        public Action<bool> OduSv2Event;
        public Action<bool> OduSv4Event;
        public Action<bool> OduSv5Event;
        public Action<bool> OduSv6Event;
        public Action<bool> OduSv7Event;
        public Action<bool> OduSv8AEvent;
        public Action<bool> OduSv8BEvent;
        public Action<bool> OduSv9Event;
        public Action<int> OduExvBEvent;
        public Action<int> OduExvCEvent;
        public Action<bool> OduHPSEvent;

        /// <summary>
        /// Indoor unit callbacks, one set per slot 1 to 3. The IsExist callbacks report presence
        /// derived from the matching Idu_Address property, and the Exv callbacks carry double
        /// values, unlike the integer outdoor Exv callbacks.
        /// </summary>
        public Action<int> IduFanSpeed1Event;
        public Action<int> IduFanSpeed2Event;
        public Action<int> IduFanSpeed3Event;
        public Action<SystemDiagramRunmode> IduRun1Event;
        public Action<SystemDiagramRunmode> IduRun2Event;
        public Action<SystemDiagramRunmode> IduRun3Event;
        public Action<double> IduExv1Event;
        public Action<double> IduExv2Event;
        public Action<double> IduExv3Event;
        public Action<bool> Idu1IsExistEvent;
        public Action<bool> Idu2IsExistEvent;
        public Action<bool> Idu3IsExistEvent;


        /// <summary>
        /// 设置当前Binding属性所在的运行模式。
        /// 如果状态发生变化，启动监听事件。
        /// </summary>
        /// <param name="action">当前Binding属性关联的监听事件</param>
        /// <param name="newRunMode">当前正在Binding属性的运行模式</param>
        public void SetRunMode(Action<SystemDiagramRunmode> action, SystemDiagramRunmode oldRunMode, SystemDiagramRunmode newRunMode)
        {
            // Reassigning the same mode raises nothing here. Callers must pass the field's current
            // value as oldRunMode before overwriting it, which is why the setters call this first.
            // A null action makes the call a no-op.
            if (oldRunMode != newRunMode)
            {
                action?.Invoke(newRunMode);
            }
        }




        /// <summary>
        /// Odu_Address only stores and notifies; unlike the indoor addresses it has no sentinel and
        /// triggers no callback.
        /// </summary>
        private int odu_Address;

        public int Odu_Address
        {
            get { return odu_Address; }
            set { odu_Address = value; OnPropertyChanged(nameof(Odu_Address)); }
        }

        /// <summary>
        /// 当前Odu运行模式值
        /// </summary>
        private SystemDiagramRunmode odu_RunMode;

        /// <summary>
        /// The run mode starts at the enum's default value, so the first assignment of any other
        /// mode fires OduRunEvent, while assigning the default first fires nothing.
        /// </summary>
        public SystemDiagramRunmode Odu_RunMode
        {
            get { return odu_RunMode; }
            set
            {
                SetRunMode(OduRunEvent, odu_RunMode, value);
                // The field is written only after SetRunMode has compared against it; with these
                // two steps swapped, old and new would always be equal and the callback would
                // never fire.
                odu_RunMode = value; OnPropertyChanged(nameof(Odu_RunMode));
            }
        }
        /// <summary>
        /// 温度T3的值
        /// </summary>
        private double odu_T3;

        /// <summary>
        /// The temperature properties from here to Odu_Tf have no change check or callback; they
        /// only store and notify, so the diagram reacts to them solely through binding.
        /// </summary>
        public double Odu_T3
        {
            get { return odu_T3; }
            set { odu_T3 = value; OnPropertyChanged(nameof(Odu_T3)); }
        }

        /// <summary>
        /// 温度T4的值
        /// </summary>
        private double odu_T4;

        public double Odu_T4
        {
            get { return odu_T4; }
            set { odu_T4 = value; OnPropertyChanged(nameof(Odu_T4)); }
        }

        /// <summary>
        /// 温度T6A的值
        /// </summary>
        private double odu_T6A;

        public double Odu_T6A
        {
            get { return odu_T6A; }
            set { odu_T6A = value; OnPropertyChanged(nameof(Odu_T6A)); }
        }

        /// <summary>
        /// 温度T6B的值
        /// </summary>
        private double odu_T6B;

        public double Odu_T6B
        {
            get { return odu_T6B; }
            set { odu_T6B = value; OnPropertyChanged(nameof(Odu_T6B)); }
        }

        /// <summary>
        /// 温度T7C1的值
        /// </summary>
        private double odu_T7C1;

        public double Odu_T7C1
        {
            get { return odu_T7C1; }
            set { odu_T7C1 = value; OnPropertyChanged(nameof(Odu_T7C1)); }
        }

        /// <summary>
        /// 温度T7C2的值
        /// </summary>
        private double odu_T7C2;

        public double Odu_T7C2
        {
            get { return odu_T7C2; }
            set { odu_T7C2 = value; OnPropertyChanged(nameof(Odu_T7C2)); }
        }

        /// <summary>
        /// 温度Tf的值
        /// </summary>
        private double odu_Tf;

        public double Odu_Tf
        {
            get { return odu_Tf; }
            set { odu_Tf = value; OnPropertyChanged(nameof(Odu_Tf)); }
        }

        /// <summary>
        /// 电磁阀Sv2的状态值
        /// </summary>
        private string odu_Sv2;

        /// <summary>
        /// The solenoid valve state arrives as text. The backing field starts as null, so the first
        /// non-null assignment always counts as a change and fires OduSv2Event.
        /// </summary>
        public string Odu_Sv2
        {
            get { return odu_Sv2; }
            set
            {
                // Plain string equality: resending identical text raises no callback, but any
                // textual difference does, even when both strings map to the same bool; going from
                // "ON" to "ON " fires true again.
                if (odu_Sv2 != value)
                {
                    // Contains is ordinal and case-sensitive: "SV OFF" gives false, while "off",
                    // "ON" or an empty string give true. A value that differs from the stored one
                    // must not be null, since Contains is called on it; null passes without a call
                    // only when the stored value is already null.
                    if (value.Contains("OFF"))
                    {
                        OduSv2Event?.Invoke(false);
                    }
                    else
                    {
                        OduSv2Event?.Invoke(true);
                    }
                }
                // Stored and announced regardless of the comparison, so bound text always shows
                // the latest string.
                odu_Sv2 = value; OnPropertyChanged(nameof(Odu_Sv2));
            }
        }

        /// <summary>
        /// 电磁阀Sv4的状态值
        /// </summary>
        private string odu_Sv4;

        /// <summary>
        /// Same rules as Odu_Sv2: change check by string equality, an "OFF" substring gives false
        /// and anything else true, and the callback runs before the store.
        /// </summary>
        public string Odu_Sv4
        {
            get { return odu_Sv4; }
            set
            {
                if (odu_Sv4 != value)
                {
                    if (value.Contains("OFF"))
                    {
                        OduSv4Event?.Invoke(false);
                    }
                    else
                    {
                        OduSv4Event?.Invoke(true);
                    }
                }
                odu_Sv4 = value;
                OnPropertyChanged(nameof(Odu_Sv4));
            }
        }

        /// <summary>
        /// 电磁阀Sv5的状态值
        /// </summary>
        private string odu_Sv5;

        /// <summary>
        /// Sv5 follows the same string-to-bool rule, reporting through OduSv5Event.
        /// </summary>
        public string Odu_Sv5
        {
            get { return odu_Sv5; }
            set
            {
                if (odu_Sv5 != value)
                {
                    if (value.Contains("OFF"))
                    {
                        OduSv5Event?.Invoke(false);
                    }
                    else
                    {
                        OduSv5Event?.Invoke(true);
                    }
                }
                odu_Sv5 = value; OnPropertyChanged(nameof(Odu_Sv5));
            }
        }

        /// <summary>
        /// 电磁阀Sv6的状态值
        /// </summary>
        private string odu_Sv6;

        public string Odu_Sv6
        {
            get { return odu_Sv6; }
            set
            {
                if (odu_Sv6 != value)
                {
                    if (value.Contains("OFF"))
                    {
                        OduSv6Event?.Invoke(false);
                    }
                    else
                    {
                        OduSv6Event?.Invoke(true);
                    }
                }
                odu_Sv6 = value; OnPropertyChanged(nameof(Odu_Sv6));
            }
        }

        /// <summary>
        /// 电磁阀Sv7的状态值
        /// </summary>
        private string odu_Sv7;

        /// <summary>
        /// Sv7 follows the same rule, reporting through OduSv7Event.
        /// </summary>
        public string Odu_Sv7
        {
            get { return odu_Sv7; }
            set
            {
                if (odu_Sv7 != value)
                {
                    if (value.Contains("OFF"))
                    {
                        OduSv7Event?.Invoke(false);
                    }
                    else
                    {
                        OduSv7Event?.Invoke(true);
                    }
                }
                odu_Sv7 = value; OnPropertyChanged(nameof(Odu_Sv7));
            }
        }

        /// <summary>
        /// 电磁阀Sv8A的状态值
        /// </summary>
        private string odu_Sv8A;
        public string Odu_Sv8A
        {
            get { return odu_Sv8A; }
            set
            {
                if (odu_Sv8A != value)
                {
                    if (value.Contains("OFF"))
                    {
                        OduSv8AEvent?.Invoke(false);
                    }
                    else
                    {
                        OduSv8AEvent?.Invoke(true);
                    }
                }
                odu_Sv8A = value; OnPropertyChanged(nameof(Odu_Sv8A));
            }
        }

        /// <summary>
        /// 电磁阀Sv8B的状态值
        /// </summary>
        private string odu_Sv8B;
        /// <summary>
        /// Sv8B mirrors Sv8A with its own OduSv8BEvent; the two properties are independent and
        /// neither reads the other.
        /// </summary>
        public string Odu_Sv8B
        {
            get { return odu_Sv8B; }
            set
            {
                if (odu_Sv8B != value)
                {
                    if (value.Contains("OFF"))
                    {
                        OduSv8BEvent?.Invoke(false);
                    }
                    else
                    {
                        OduSv8BEvent?.Invoke(true);
                    }
                }
                odu_Sv8B = value;
                OnPropertyChanged(nameof(Odu_Sv8B));
            }
        }

        /// <summary>
        /// 电磁阀Sv9的状态值
        /// </summary>
        private string odu_Sv9;
        /// <summary>
        /// Sv9 is the last valve using the "OFF" substring rule.
        /// </summary>
        public string Odu_Sv9
        {
            get { return odu_Sv9; }
            set
            {
                if (odu_Sv9 != value)
                {
                    if (value.Contains("OFF"))
                    {
                        OduSv9Event?.Invoke(false);
                    }
                    else
                    {
                        OduSv9Event?.Invoke(true);
                    }
                }
                odu_Sv9 = value; OnPropertyChanged(nameof(Odu_Sv9));
            }
        }

        /// <summary>
        /// ExvA的值
        /// </summary>
        private int odu_ExvA;
        /// <summary>
        /// ExvA has no callback, so a change here updates bindings only; ExvB and ExvC below also
        /// push the new opening to their handlers.
        /// </summary>
        public int Odu_ExvA
        {
            get { return odu_ExvA; }
            set { odu_ExvA = value; OnPropertyChanged(nameof(Odu_ExvA)); }
        }

        /// <summary>
        /// ExvB的值
        /// </summary>
        private int odu_ExvB;
        public int Odu_ExvB
        {
            get { return odu_ExvB; }
            set
            {
                // Integer comparison: 120 to 120 fires nothing, while 120 to 0 fires
                // OduExvBEvent(0).
                if (odu_ExvB != value)
                {
                    OduExvBEvent?.Invoke(value);
                }
                odu_ExvB = value; OnPropertyChanged(nameof(Odu_ExvB));
            }
        }

        /// <summary>
        /// ExvC的值
        /// </summary>
        private int odu_ExvC;
        public int Odu_ExvC
        {
            get { return odu_ExvC; }
            set
            {
                if (odu_ExvC != value)
                {
                    OduExvCEvent?.Invoke(value);
                }
                odu_ExvC = value; OnPropertyChanged(nameof(Odu_ExvC));
            }
        }

        /// <summary>
        /// 风扇转速FanSpeed1的值
        /// </summary>
        private int odu_FanSpeed1;
        public int Odu_FanSpeed1
        {
            get { return odu_FanSpeed1; }
            set
            {
                // The comparison goes through the Odu_FanSpeed1 getter, which returns the same
                // backing field, so the result matches comparing odu_FanSpeed1 directly.
                if (Odu_FanSpeed1 != value)
                {
                    OduFanSpeed1Event?.Invoke(value);
                }
                odu_FanSpeed1 = value; OnPropertyChanged(nameof(Odu_FanSpeed1));
            }
        }

        /// <summary>
        /// 风扇转速FanSpeed2的值
        /// </summary>
        private int odu_FanSpeed2;
        public int Odu_FanSpeed2
        {
            get { return odu_FanSpeed2; }
            set
            {

                if (Odu_FanSpeed2 != value)
                {
                    OduFanSpeed2Event?.Invoke(value);
                }
                odu_FanSpeed2 = value; OnPropertyChanged(nameof(Odu_FanSpeed2));
            }
        }

        /// <summary>
        /// 压缩机被驱动转速1的值
        /// </summary>
        private int odu_CompressorSpeed1;

        public int Odu_CompressorSpeed1
        {
            get { return odu_CompressorSpeed1; }
            set
            {
                // Compressor speeds follow the fan pattern: the handler receives the new speed
                // only when it differs from the stored one.
                if (odu_CompressorSpeed1 != value)
                {
                    Odu_CompressorSpeed1Event?.Invoke(value);
                }
                odu_CompressorSpeed1 = value; OnPropertyChanged(nameof(Odu_CompressorSpeed1));
            }
        }

        /// <summary>
        /// 压缩机被驱动转速2的值
        /// </summary>
        private int odu_CompressorSpeed2;

        public int Odu_CompressorSpeed2
        {
            get { return odu_CompressorSpeed2; }
            set
            {
                // Fires Odu_CompressorSpeed2Event with the new speed only on a change; the
                // callback name keeps its underscore, unlike the fan callbacks.
                if (odu_CompressorSpeed2 != value)
                {
                    Odu_CompressorSpeed2Event?.Invoke(value);
                }
                odu_CompressorSpeed2 = value; OnPropertyChanged(nameof(Odu_CompressorSpeed2));
            }
        }

        /// <summary>
        /// PE的值
        /// </summary>
        private double odu_PE;
        public double Odu_PE
        {
            get { return odu_PE; }
            set { odu_PE = value; OnPropertyChanged(nameof(Odu_PE)); }
        }

        /// <summary>
        /// HPS的值
        /// </summary>
        private string odu_HPS;
        /// <summary>
        /// HPS uses the same "OFF" substring rule as the solenoid valves, reducing its text to a
        /// bool for OduHPSEvent.
        /// </summary>
        public string Odu_HPS
        {
            get { return odu_HPS; }
            set
            {
                if (odu_HPS != value)
                {
                    if (value.Contains("OFF"))
                    {
                        OduHPSEvent?.Invoke(false);
                    }
                    else
                    {
                        OduHPSEvent?.Invoke(true);
                    }
                }
                odu_HPS = value; OnPropertyChanged(nameof(Odu_HPS));
            }
        }

        /// <summary>
        /// Heat1的值
        /// </summary>
        private string odu_Heat1;
        /// <summary>
        /// Heat1, Heat2, St1 and LPS keep their raw strings without interpreting "OFF" or raising
        /// any callback.
        /// </summary>
        public string Odu_Heat1
        {
            get { return odu_Heat1; }
            set { odu_Heat1 = value; OnPropertyChanged(nameof(Odu_Heat1)); }
        }

        /// <summary>
        /// Heat2的值
        /// </summary>
        private string odu_Heat2;
        public string Odu_Heat2
        {
            get { return odu_Heat2; }
            set { odu_Heat2 = value; OnPropertyChanged(nameof(Odu_Heat2)); }
        }

        /// <summary>
        /// St1的值
        /// </summary>
        private string odu_St1;
        public string Odu_St1
        {
            get { return odu_St1; }
            set { odu_St1 = value; OnPropertyChanged(nameof(Odu_St1)); }
        }

        /// <summary>
        /// 液管压力值LPS
        /// </summary>
        private string odu_LPS;

        public string Odu_LPS
        {
            get { return odu_LPS; }
            set { odu_LPS = value; OnPropertyChanged(nameof(Odu_LPS)); }
        }


        /// <summary>
        /// -1 marks indoor slot 1 as absent and is also the starting value, so the slot begins
        /// absent until an address is assigned.
        /// </summary>
        private int idu_Address_1 = -1;
        public int Idu_Address_1
        {
            get { return idu_Address_1; }
            set
            {
                // Presence true fires on any change to a real address, including from one real
                // address to another: -1 to 3 and then 3 to 4 both fire true, while 3 to 3 fires
                // nothing.
                if (idu_Address_1 != value && value != -1)
                {
                    Idu1IsExistEvent?.Invoke(true);
                }
                // There is no change check here: assigning -1 fires false every time, even when
                // the slot was already absent.
                if (value == -1)
                {
                    Idu1IsExistEvent?.Invoke(false);
                }
                idu_Address_1 = value; OnPropertyChanged(nameof(Idu_Address_1));
            }
        }

        /// <summary>
        /// 当前Idu_1运行模式值
        /// </summary>
        private SystemDiagramRunmode idu_RunMode_1;
        public SystemDiagramRunmode Idu_RunMode_1
        {
            get { return idu_RunMode_1; }
            set
            {
                // Same order as Odu_RunMode: compare through SetRunMode against the old field
                // value, then overwrite.
                SetRunMode(IduRun1Event, idu_RunMode_1, value);
                idu_RunMode_1 = value;
                OnPropertyChanged(nameof(Idu_RunMode_1));
            }
        }

        /// <summary>
        /// Idu风扇转速FanSpeed_1的值
        /// </summary>
        private int idu_FanSpeed_1;
        public int Idu_FanSpeed_1
        {
            get { return idu_FanSpeed_1; }
            set
            {
                // Fires IduFanSpeed1Event with the new speed only on a change.
                if (idu_FanSpeed_1 != value)
                {
                    IduFanSpeed1Event?.Invoke(value);
                }
                idu_FanSpeed_1 = value;
                OnPropertyChanged(nameof(Idu_FanSpeed_1));
            }
        }

        /// <summary>
        /// Idu Exv值
        /// </summary>
        private double idu_Exv_1;
        public double Idu_Exv_1
        {
            get { return idu_Exv_1; }
            set
            {
                // Exact double comparison through the getter: 35.0 to 35.0 fires nothing, and 35.0
                // to 35.01 fires. NaN never equals itself, so assigning NaN repeatedly fires every
                // time.
                if (Idu_Exv_1 != value)
                {
                    IduExv1Event?.Invoke(value);
                }
                idu_Exv_1 = value;
                OnPropertyChanged(nameof(Idu_Exv_1));
            }
        }

        /// <summary>
        /// T1温度
        /// </summary>
        private double idu_T1_1;
        /// <summary>
        /// T1, T2 and T2B for each slot only store and notify.
        /// </summary>
        public double Idu_T1_1
        {
            get { return idu_T1_1; }
            set { idu_T1_1 = value; OnPropertyChanged(nameof(Idu_T1_1)); }
        }

        /// <summary>
        /// T2温度
        /// </summary>
        private double idu_T2_1;
        public double Idu_T2_1
        {
            get { return idu_T2_1; }
            set { idu_T2_1 = value; OnPropertyChanged(nameof(Idu_T2_1)); }
        }

        /// <summary>
        /// T2B温度
        /// </summary>
        private double idu_T2B_1;
        public double Idu_T2B_1
        {
            get { return idu_T2B_1; }
            set { idu_T2B_1 = value; OnPropertyChanged(nameof(Idu_T2B_1)); }
        }

        /// <summary>
        /// The slot 2 address follows slot 1 exactly: -1 is both the start value and the absent
        /// marker, and resending -1 fires Idu2IsExistEvent(false) again.
        /// </summary>
        private int idu_Address_2 = -1;
        public int Idu_Address_2
        {
            get { return idu_Address_2; }
            set
            {
                if (idu_Address_2 != value && value != -1)
                {
                    Idu2IsExistEvent?.Invoke(true);
                }
                if (value == -1)
                {
                    Idu2IsExistEvent?.Invoke(false);
                }
                idu_Address_2 = value; OnPropertyChanged(nameof(Idu_Address_2));
            }
        }

        /// <summary>
        /// 当前Idu_2运行模式值
        /// </summary>
        private SystemDiagramRunmode idu_RunMode_2;
        public SystemDiagramRunmode Idu_RunMode_2
        {
            get { return idu_RunMode_2; }
            set
            {
                // IduRun2Event fires only when the mode differs from the stored one.
                SetRunMode(IduRun2Event, idu_RunMode_2, value);
                idu_RunMode_2 = value;
                OnPropertyChanged(nameof(Idu_RunMode_2));
            }
        }

        /// <summary>
        /// Idu风扇转速FanSpeed_2的值
        /// </summary>
        private int idu_FanSpeed_2;
        public int Idu_FanSpeed_2
        {
            get { return idu_FanSpeed_2; }
            set
            {
                if (idu_FanSpeed_2 != value)
                {
                    IduFanSpeed2Event?.Invoke(value);
                }
                idu_FanSpeed_2 = value;
                OnPropertyChanged(nameof(Idu_FanSpeed_2));
            }
        }

        /// <summary>
        /// Idu Exv值
        /// </summary>
        private double idu_Exv_2;
        public double Idu_Exv_2
        {
            get { return idu_Exv_2; }
            set
            {
                // Same exact-double check as Idu_Exv_1, reporting through IduExv2Event.
                if (Idu_Exv_2 != value)
                {
                    IduExv2Event?.Invoke(value);
                }
                idu_Exv_2 = value;
                OnPropertyChanged(nameof(Idu_Exv_2));
            }
        }

        /// <summary>
        /// T1温度
        /// </summary>
        private double idu_T1_2;
        public double Idu_T1_2
        {
            get { return idu_T1_2; }
            set { idu_T1_2 = value; OnPropertyChanged(nameof(Idu_T1_2)); }
        }

        /// <summary>
        /// T2温度
        /// </summary>
        private double idu_T2_2;
        public double Idu_T2_2
        {
            get { return idu_T2_2; }
            set { idu_T2_2 = value; OnPropertyChanged(nameof(Idu_T2_2)); }
        }

        /// <summary>
        /// T2B温度
        /// </summary>
        private double idu_T2B_2;
        public double Idu_T2B_2
        {
            get { return idu_T2B_2; }
            set { idu_T2B_2 = value; OnPropertyChanged(nameof(Idu_T2B_2)); }
        }

        /// <summary>
        /// Slot 3 presence uses the same -1 sentinel and firing rules as slots 1 and 2.
        /// </summary>
        private int idu_Address_3 = -1;
        public int Idu_Address_3
        {
            get { return idu_Address_3; }
            set
            {
                if (idu_Address_3 != value && value != -1)
                {
                    Idu3IsExistEvent?.Invoke(true);
                }
                if (value == -1)
                {
                    Idu3IsExistEvent?.Invoke(false);
                }
                idu_Address_3 = value; OnPropertyChanged(nameof(Idu_Address_3));
            }
        }

        /// <summary>
        /// 当前Idu_3运行模式值
        /// </summary>
        private SystemDiagramRunmode idu_RunMode_3;
        public SystemDiagramRunmode Idu_RunMode_3
        {
            get { return idu_RunMode_3; }
            set
            {
                // Compare first, then overwrite, so IduRun3Event sees a real change.
                SetRunMode(IduRun3Event, idu_RunMode_3, value);
                idu_RunMode_3 = value;
                OnPropertyChanged(nameof(Idu_RunMode_3));
            }
        }

        /// <summary>
        /// Idu风扇转速FanSpeed_3的值
        /// </summary>
        private int idu_FanSpeed_3;
        public int Idu_FanSpeed_3
        {
            get { return idu_FanSpeed_3; }
            set
            {
                if (idu_FanSpeed_3 != value)
                {
                    IduFanSpeed3Event?.Invoke(value);
                }
                idu_FanSpeed_3 = value;
                OnPropertyChanged(nameof(Idu_FanSpeed_3));
            }
        }

        /// <summary>
        /// Idu Exv值
        /// </summary>
        private double idu_Exv_3;
        public double Idu_Exv_3
        {
            get { return idu_Exv_3; }

            set
            {
                // Same exact-double check, reporting through IduExv3Event.
                if (Idu_Exv_3 != value)
                {
                    IduExv3Event?.Invoke(value);
                }
                idu_Exv_3 = value;
                OnPropertyChanged(nameof(Idu_Exv_3));
            }
        }

        /// <summary>
        /// T1温度
        /// </summary>
        private double idu_T1_3;
        public double Idu_T1_3
        {
            get { return idu_T1_3; }
            set { idu_T1_3 = value; OnPropertyChanged(nameof(Idu_T1_3)); }
        }

        /// <summary>
        /// T2温度
        /// </summary>
        private double idu_T2_3;
        public double Idu_T2_3
        {
            get { return idu_T2_3; }
            set { idu_T2_3 = value; OnPropertyChanged(nameof(Idu_T2_3)); }
        }

        /// <summary>
        /// T2B温度
        /// </summary>
        private double idu_T2B_3;
        /// <summary>
        /// The last per-slot reading; like the other indoor temperatures, it has no callback.
        /// </summary>
        public double Idu_T2B_3
        {
            get { return idu_T2B_3; }
            set { idu_T2B_3 = value; OnPropertyChanged(nameof(Idu_T2B_3)); }
        }

    }
}
