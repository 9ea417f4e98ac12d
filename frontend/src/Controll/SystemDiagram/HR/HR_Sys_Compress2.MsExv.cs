/*
 * Redraws part of the system diagram from individual valve readings. Each method takes one valve's
 * opening value (or, for the solenoid valve, an on/off flag), moves onto the UI thread with
 * Dispatcher.Invoke, and then stops a fixed group of pipeline controls or sets their colour and
 * flow direction. Every decision reads class state kept elsewhere: the outdoor run mode,
 * iduRunmode_1 to iduRunmode_3, the two compressor speeds, Sys_Enthalpy, Ms_F_Address and the
 * merge flags Ms_Merge_1 and Ms_Merge_2, so these must be current before a method runs. Inside a
 * method the if-blocks are not exclusive and run top to bottom, so a later block can overwrite an
 * earlier one, and pipes that no block matches keep their current look. Two pipes are written by
 * two methods each (pipeline9_11 and pipeline10_11), so which method ran last decides how they
 * look.
 */
using log4net.Plugin;
using Microsoft.Win32;
using model;
using Newtonsoft.Json;
using NPOI.XSSF.Model;
using frontend.Properties;
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices.ComTypes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Point = System.Drawing.Point;
using System.Diagnostics.Eventing.Reader;
using static model.CommonEnum;

namespace frontend.Controll.SystemDiagram.HR
{
    /// <summary>  
    /// Interaction logic for HR_Sys_Compress2.xaml  
    /// </summary>  
    public partial class HR_Sys_Compress2 : SystemDiagramBaseV8
    {
        #region вҳ… еҒҙйқўManifoldи§Јжһҗеўғ

        // I/F 1~4
        #region вҳ… Oil_MainEXV1(гғ»2300 ~ 2500гғ»Close Port еҠ зҶұ ~3300гғ»Normai dot ~ 3600гғ»Normai line ~ 6000гғ»Open Port е…Ёй–ӢжЎ”)
        private void SysDiagram_MsExv1(int value)
        {
            // Invoke runs the lambda synchronously on the UI thread, so the caller waits until the
            // pipes are updated and these methods can be called from a non-UI thread. The same
            // wrapper is used by every method in this class part.
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                // The pair is stopped when the outdoor unit is off, the value is zero or negative,
                // or neither compressor has a positive speed. One running compressor is enough to
                // pass the speed check, because the two speeds are joined with OR.
                if (oduRunmode == SystemDiagramRunmode.关机 || value <= 0 || !(Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0)) // л°°лҹ¬ - * Ms_SVMC2 л°ёлёҢ light off мқё мЎ°кұҙ м¶”к°Җн•ҳм—¬ off мІҳлҰ¬н•ҙм•јл§Ё
                {
                    pipeline5_1.Stop();
                    pipeline5_5.Stop();
                }

                // Only the two cooling outdoor modes light this pair. With heating, an open valve
                // and a running compressor, neither block matches, so this call leaves pipeline5_1
                // and pipeline5_5 untouched. Example: value 2400, oduRunmode 制冷, speeds 0 and 30:
                // the stop test fails on every part and this block paints both pipes shallow heat,
                // flowing forward.
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.制冷 || oduRunmode == SystemDiagramRunmode.主制冷) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))   // [м¶”к°Җ] ExvнҢҢмқҙн”„ мғқмғҒ
                {
                    pipeline5_1.SetColor = colorHeat_Shallow;
                    pipeline5_5.SetColor = colorHeat_Shallow;
                    // Both pipes of the pair animate in the same direction.
                    pipeline5_1.Direction = OrientationEnum.Forward;
                    pipeline5_5.Direction = OrientationEnum.Forward;
                }
            }));
        }
        #endregion

        #region вҳ… Oil_MainEXV2(гғ»2300 ~ 2500гғ»Close Port еҠ зҶұ ~3300гғ»Normai dot ~ 3600гғ»Normai line ~ 6000гғ»Open Port е…Ёй–ӢжЎ”)
        private void SysDiagram_MsExv2(int value)
        {
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                // The stop condition is the same as in SysDiagram_MsExv1, applied to the
                // pipeline5_13 pair.
                if (oduRunmode == SystemDiagramRunmode.关机 || value <= 0 || !(Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0)) // л°°лҹ¬ - * Ms_SVMC2 л°ёлёҢ light off мқё мЎ°кұҙ м¶”к°Җн•ҳм—¬ off мІҳлҰ¬н•ҙм•јл§Ё
                {
                    pipeline5_13.Stop();
                    pipeline5_13_2.Stop();
                }

                // In heating, the two pipes get different base colours and both run in reverse.
                // The enthalpy check below comes after these assignments, so its colour replaces
                // the base colour for pipeline5_13_2.
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.制热 || oduRunmode == SystemDiagramRunmode.主制热) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))   // [м¶”к°Җ] ExvнҢҢмқҙн”„ мғқмғҒ
                {
                    pipeline5_13.SetColor = colorHeat_Shallow;  // м• мқҙмҪң м¶©м „(кі мҳЁ)
                    pipeline5_13_2.SetColor = colorCool;    // м• мқҙмҪң л°©м „(мҷ•м “)
                    pipeline5_13.Direction = OrientationEnum.Reverse;
                    pipeline5_13_2.Direction = OrientationEnum.Reverse;

                    // This must stay after the base assignments. With Sys_Enthalpy ON,
                    // pipeline5_13_2 is repainted in the same shallow-heat colour as pipeline5_13;
                    // the direction stays reverse.
                    if (Sys_Enthalpy == CommonOpenEnum.ON)
                    {
                        pipeline5_13_2.SetColor = colorHeat_Shallow;    // м• мқҙмҪң м¶©м „(кі мҳЁ)
                    }
                }

                // The cooling case sets the same colours and directions as the heating case but
                // has no enthalpy check. In cooling, pipeline5_13_2 therefore stays colorCool
                // whatever Sys_Enthalpy is.
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.制冷 || oduRunmode == SystemDiagramRunmode.主制冷) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))   // [м¶”к°Җ] ExvнҢҢмқҙн”„ мғқмғҒ
                {
                    pipeline5_13.SetColor = colorHeat_Shallow;  // м• мқҙмҪң м¶©м „(кі мҳЁ)
                    pipeline5_13_2.SetColor = colorCool;    // м• мқҙмҪң л°©м „(мҷ•м “)
                    pipeline5_13.Direction = OrientationEnum.Reverse;
                    pipeline5_13_2.Direction = OrientationEnum.Reverse;
                }
            }));
        }
        #endregion

        #region вҳ… Oil_MainEXV3(гғ»2300 ~ 2500гғ»Close Port еҠ зҶұ ~3300гғ»Normai dot ~ 3600гғ»Normai line ~ 6000гғ»Open Port е…Ёй–ӢжЎ”)
        private void SysDiagram_MsExv3(int value)
        {
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                // The same stop rule, applied to pipeline5_14 and pipeline5_15.
                if (oduRunmode == SystemDiagramRunmode.关机 || value <= 0 || !(Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0)) // л°°лҹ¬ - * Ms_SVMC2 л°ёлёҢ light off мқё мЎ°кұҙ м¶”к°Җн•ҳм—¬ off мІҳлҰ¬н•ҙм•јл§Ё
                {
                    pipeline5_14.Stop();
                    pipeline5_15.Stop();
                }

                // Only heating outdoor modes drive this pair, and the two pipes flow in opposite
                // directions (5_14 forward, 5_15 reverse). In cooling with the valve open and a
                // compressor running, this call changes nothing.
                if (value > 0 && (oduRunmode == SystemDiagramRunmode.制热 || oduRunmode == SystemDiagramRunmode.主制热) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))   // [м¶”к°Җ] ExvнҢҢмқҙн”„ мғқмғҒ
                {
                    pipeline5_14.SetColor = colorCool;
                    pipeline5_15.SetColor = colorCool;
                    pipeline5_14.Direction = OrientationEnum.Forward;
                    pipeline5_15.Direction = OrientationEnum.Reverse;

                    // Enthalpy ON swaps both cool colours for shallow heat and keeps the
                    // directions set just above.
                    if (Sys_Enthalpy == CommonOpenEnum.ON)
                    {
                        pipeline5_14.SetColor = colorHeat_Shallow;
                        pipeline5_15.SetColor = colorHeat_Shallow;
                    }
                }
            }));
        }
        #endregion
        #region вҳ… рҗҚ— Sys_SvMc 2pipeline
        private void SysDiagram_MsSvMC1(bool off_on)
        {
            // The lambda is posted to the UI thread, like the valve methods; the bool replaces the
            // numeric opening.
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                // This branch needs all three conditions: the flag true, one of the two cooling
                // outdoor modes, and a running compressor. Every other combination takes the else
                // branch, so each call leaves both the valve image and the three pipes in a
                // defined state, unlike the EXV methods, where no block may match.
                if (off_on && (oduRunmode == SystemDiagramRunmode.制冷 || oduRunmode == SystemDiagramRunmode.主制冷)
                    && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0)) // кё°лҸҷ мӢң
                {
                    // The valve picture is set again on every call from the embedded bitmap
                    // resource, for both the on and the off state.
                    img_ms_SVMC1.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve4_on);
                    pipeline5_2.SetColor = colorHeat_Shallow;
                    pipeline5_3.SetColor = colorHeat_Shallow;
                    pipeline5_4.SetColor = colorHeat_Shallow;
                    pipeline5_2.Direction = OrientationEnum.Forward;
                    pipeline5_3.Direction = OrientationEnum.Forward;
                    // pipeline5_4 runs against pipeline5_2 and pipeline5_3.
                    pipeline5_4.Direction = OrientationEnum.Reverse;
                }
                else
                {
                    // The off image is shown whenever the on conditions fail, even if off_on is
                    // true, for example when the compressors are stopped.
                    img_ms_SVMC1.Source = ImageTransition.BitmapToBitmapSource(frontend.Properties.Resources.Solenoid_valve4_off);
                    pipeline5_2.Stop();
                    pipeline5_3.Stop();
                    pipeline5_4.Stop();
                }
            }));
        }
        #endregion

        #region вҳ… рҗҚ— Sys_EXV
        private void SysDiagram_Ms_F_Exv2(int value) //Sys_EXV
        {
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                // A value of -1 in Ms_F_Address turns the whole update into a no-op. The return
                // leaves only the lambda, so pipeline13_1 and pipeline13_2 keep their current
                // state instead of being stopped.
                if (Ms_F_Address == -1)
                {
                    return;
                }

                // No run mode is checked here. Any positive opening with one compressor running
                // shows flow; zero, a negative value or both speeds at or below zero stop the
                // pair. Example: value 500, speeds 0 and 0 go to the else branch, and both pipes
                // stop.
                if (value > 0 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                {
                    pipeline13_1.SetColor = colorCool;    //мҷ•м “
                    pipeline13_2.SetColor = colorCool;
                    pipeline13_1.Direction = OrientationEnum.Forward;
                    // The two pipes are animated in opposite directions.
                    pipeline13_2.Direction = OrientationEnum.Reverse;
                }
                else
                {
                    pipeline13_1.Stop();
                    pipeline13_2.Stop();
                }
            }));
        }
        #endregion

        #region вҳ… Solenoid_V-1(гғ»600гғ»Close(Cooling Mode еҲ¶ж°· Off) ~ 2100гғ»Normal(Cooling Mode еҲ¶ж°· On/гғ»Heating Modeж®өзҶұз”Ё Off) ~ 3600гғ»Normal(Heating Modeж®өзҶұз”Ё Off) ~ 6000гғ»Open(Heating Mode ж®өзҶұз”Ёе…Ёй–ӢжЎ”)

        /// <summary>
        /// Drives liquid pipes pipeline9_4 to 9_7 and pipeline9_11 from one valve value and
        /// iduRunmode_1; the outdoor mode is not read. Exactly 0 counts as closed. Any other value,
        /// negative included, takes the open blocks, provided a compressor runs.
        /// </summary>
        private void SysDiagram_MsExvC1(int value)
        {
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                #region вҳ… 9. LIQUID PIPING(PIPELINE9_6~9)

                #region вҳ… ZERO MODE
                // This reset stops four pipes but leaves pipeline9_11 alone. That pipe is stopped
                // only by the closed-valve cooling block below, and SysDiagram_MsExvD2 can also
                // repaint it.
                if (iduRunmode_1 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                {
                    pipeline9_4.Stop();
                    pipeline9_5.Stop();
                    pipeline9_6.Stop();
                    pipeline9_7.Stop();
                }
                #endregion
                #region вҳ… Cool Mode
                // A closed valve (value exactly 0) in the cooling modes stops pipes even if the
                // compressors are off.
                if ((value == 0) && SystemRunmode_cool.Contains(iduRunmode_1)) // Cool Mode, Cooling Only, Dehum
                {
                    // Liquid Pipe
                    pipeline9_4.Stop();      // Liquid Pipe
                    pipeline9_5.Stop();      // Liquid Pipe
                    pipeline9_6.Stop();      // Liquid Pipe
                    pipeline9_7.Stop();      // Liquid Pipe
                    pipeline9_11.Stop();    // Liquid Pip
                }
                #endregion
                #region вҳ… Heat Mode
                // A closed valve in heating stops the same four pipes as the reset and leaves
                // pipeline9_11 unchanged. Only 制热 is matched here; if iduRunmode_1 held 主制热, no
                // heating block in this method would run.
                if ((value == 0) && (iduRunmode_1 == SystemDiagramRunmode.制热))
                {
                    // Liquid Pipe
                    pipeline9_4.Stop();      // Liquid Pipe
                    pipeline9_5.Stop();      // Liquid Pipe
                    pipeline9_6.Stop();      // Liquid Pipe
                    pipeline9_7.Stop();      // Liquid Pipe
                }
                #endregion
                #region вҳ… Вч Cool Mode Вч
                // With the valve open in cooling and a compressor running, the upper pair 9_4/9_5
                // stops and 9_6, 9_7 and 9_11 flow forward. Example: value 1500, iduRunmode_1 in
                // SystemRunmode_cool, speeds 40 and 0. The reset is skipped, both closed blocks
                // are skipped, and this block runs.
                if ((value != 0) && SystemRunmode_cool.Contains(iduRunmode_1) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0)) // Cool Mode, Cooling Only, Dehum
                {
                    // Liquid Pipe
                    pipeline9_4.Stop();     // Liquid Pipe
                    pipeline9_5.Stop();     // Liquid Pipe
                    pipeline9_6.SetColor = colorHeat_Shallow;   // Liquid Pipe
                    pipeline9_6.Direction = OrientationEnum.Forward;
                    pipeline9_7.SetColor = colorHeat_Shallow;    // Liquid Pipe
                    pipeline9_7.Direction = OrientationEnum.Forward;
                    pipeline9_11.SetColor = colorHeat_Shallow;    // Liquid Pipe
                    pipeline9_11.Direction = OrientationEnum.Forward;
                }
                #endregion
                #region вҳ… Вя Heat Mode Вя
                // With the valve open in heating, the flow reverses and the live pipes change:
                // 9_4, 9_5 and 9_7 run in reverse and 9_6 stops. pipeline9_11 keeps whatever
                // colour it had before.
                if ((value != 0) && iduRunmode_1 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))   // [мҲҳм • : 4-2]
                {
                    // Liquid Pipe
                    pipeline9_4.SetColor = colorHeat_Shallow;    // Liquid Pipe
                    pipeline9_4.Direction = OrientationEnum.Reverse;
                    pipeline9_5.SetColor = colorHeat_Shallow;    // Liquid Pipe
                    pipeline9_5.Direction = OrientationEnum.Reverse;
                    pipeline9_6.Stop();     // Liquid Pipe
                    pipeline9_7.SetColor = colorHeat_Shallow;    // Liquid Pipe
                    pipeline9_7.Direction = OrientationEnum.Reverse;
                }
                #endregion
                #endregion
            }));
        }
        #endregion

        #region юҳ¬ Sys_Ms_EXVD1   | 100. EV 1A (Port#D1) Hot Gas Bypass пЈ§/пЈЁ² | 9. LIQUID PIPING (PIPELINE9_1~3) 

        /// <summary>
        /// Drives pipeline9_1 to 9_3 from iduRunmode_1. Here the special value is exactly 2250, not
        /// 0, and every other value, 0 included, takes the later blocks. A zero reading with a
        /// running compressor therefore still shows flow.
        /// </summary>
        private void SysDiagram_MsExvD1(int value)
        {
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                #region вҳ… 9. LIQUID PIPING(PIPELINE9_1~3)

                #region вҳ… ZERO MODE
                // This reset fires on the off mode or when both compressors are at zero or below,
                // whatever the value is.
                if (iduRunmode_1 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                {
                    pipeline9_1.Stop();
                    pipeline9_2.Stop();
                    pipeline9_3.Stop();
                }
                #endregion
                #region вҳ… Cool Mode
                // At 2250 in cooling, only pipeline9_2 stays live, in cool colour and reversed;
                // the other two stop.
                if ((value == 2250) && SystemRunmode_cool.Contains(iduRunmode_1) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0)) // Cool Mode, Cooling Only, Dehum
                {
                    // Liquid Pipe
                    pipeline9_1.Stop();    // Liquid Pipe
                    pipeline9_3.Stop();    // Liquid Pipe
                    pipeline9_2.SetColor = colorCool;  // Liquid Pipe
                    pipeline9_2.Direction = OrientationEnum.Reverse;
                }
                #endregion
                #region вҳ… Heat Mode
                // At 2250 in heating, only pipeline9_3 is live, in the deep heat colour and
                // flowing forward.
                if ((value == 2250) && iduRunmode_1 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))   // [мҲҳм • : 4-2]
                {
                    // Liquid Pipe
                    pipeline9_1.Stop();    // Liquid Pipe
                    pipeline9_2.Stop();    // Liquid Pipe
                    pipeline9_3.SetColor = colorHeat_Deep; // Liquid Pipe
                    pipeline9_3.Direction = OrientationEnum.Forward;
                }
                #endregion

                #region вҳ… Вч Cool Mode Вч
                // Any value other than 2250 in cooling makes both 9_1 and 9_2 run reversed in cool
                // colour. Example: value 0, cooling, speeds 0 and 25. The reset is skipped because
                // compressor 2 runs, both 2250 blocks are skipped, and this block lights 9_1 and
                // 9_2.
                if ((value != 2250) && SystemRunmode_cool.Contains(iduRunmode_1) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0)) // Cool Mode, Cooling Only, Dehum
                {
                    // Liquid Pipe
                    pipeline9_3.Stop();    // Liquid Pipe
                    pipeline9_1.SetColor = colorCool;  // Liquid Pipe
                    pipeline9_1.Direction = OrientationEnum.Reverse;
                    pipeline9_2.SetColor = colorCool;  // Liquid Pipe
                    pipeline9_2.Direction = OrientationEnum.Reverse;
                }
                #endregion
                #region вҳ… Вя Heat Mode Вя
                // Any value other than 2250 in heating adds 9_2 to 9_3, both deep heat and flowing
                // forward, and stops 9_1.
                if ((value != 2250) && iduRunmode_1 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))   // [мҲҳм • : 4-2]
                {
                    // Liquid Pipe
                    pipeline9_1.Stop();    // Liquid Pipe
                    pipeline9_2.SetColor = colorHeat_Deep; // Liquid Pipe
                    pipeline9_2.Direction = OrientationEnum.Forward;
                    pipeline9_3.SetColor = colorHeat_Deep; // Liquid Pipe
                    pipeline9_3.Direction = OrientationEnum.Forward;
                }
                #endregion

                #endregion
            }));
        }
        #endregion

        #region вҳ… Sys_Ms_EXVC2(Port#C2) | 106. + IDU1 пЈғ / пЈҸпЈ¬иӢі + Cro.  ші+ IDU 2 пЈғ/пЈҸпЈ¬шөВ«± |9. LIQUID PIPING (PIPLELINE9_5~7)

        /// <summary>
        /// Applies the closed/open rules of SysDiagram_MsExvC1 to liquid group 10. Ms_Merge_1 picks
        /// the run mode: iduRunmode_1 when it is true, iduRunmode_2 when it is false. Only the true
        /// branch drives pipeline10_13, and only the true branch changes pipeline10_11 in heating.
        /// </summary>
        private void SysDiagram_MsExvC2(int value)
        {
            this.Dispatcher.Invoke(new System.Action(() =>
            {

                #region вҳ… 10. LIQUID PIPING(PIPLELINE10_4~7) [106пЈ§ EXV2 (Port#C2) ЕдЈЁҒB еӣҒЈҳ¬ EXV 1 (Port #1A) Hot Gas Bypass пЈ§/пЈЁ²]
                // Ms_Merge_1 is read once per call, so the whole branch follows one run mode. If
                // the flag changes between calls, the next call follows the other mode.
                if (Ms_Merge_1)
                {
                    #region вҳ… ZERO MODE
                    // The reset stops 10_4 to 10_7 only; pipeline10_11 and pipeline10_13 keep
                    // their state here.
                    if (iduRunmode_1 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                    {
                        pipeline10_4.Stop();
                        pipeline10_5.Stop();
                        pipeline10_6.Stop();
                        pipeline10_7.Stop();
                    }
                    #endregion
                    #region вҳ… Cool Mode
                    // A closed valve in cooling also stops pipeline10_11 and pipeline10_13. The
                    // compressor state is not checked, so this applies even while they are
                    // stopped.
                    if ((value == 0) && SystemRunmode_cool.Contains(iduRunmode_1))
                    {
                        // Liquid Pipe
                        pipeline10_4.Stop();    // Liquid Pipe
                        pipeline10_5.Stop();    // Liquid Pipe
                        pipeline10_6.Stop();    // Liquid Pipe
                        pipeline10_7.Stop();    // Liquid Pipe
                        pipeline10_11.Stop();   // Liquid Pipe
                        pipeline10_13.Stop();   // Liquid Pipe
                    }
                    #endregion
                    #region вҳ… Heat Mode
                    if ((value == 0) && (iduRunmode_1 == SystemDiagramRunmode.制热))
                    {
                        // Liquid Pipe
                        pipeline10_4.Stop();    // Liquid Pipe
                        pipeline10_5.Stop();    // Liquid Pipe
                        pipeline10_6.Stop();    // Liquid Pipe
                        pipeline10_7.Stop();    // Liquid Pipe
                    }
                    #endregion

                    #region вҳ… Вч Cool Mode Вч
                    // pipeline10_13 runs reverse, against the other live pipes of the group.
                    if ((value != 0) && SystemRunmode_cool.Contains(iduRunmode_1) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline10_4.Stop();    // Liquid Pipe
                        pipeline10_5.Stop();    // Liquid Pipe
                        pipeline10_6.SetColor = colorHeat_Shallow;   // Liquid Pipe
                        pipeline10_6.Direction = OrientationEnum.Forward;
                        pipeline10_7.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline10_7.Direction = OrientationEnum.Forward;
                        pipeline10_11.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline10_11.Direction = OrientationEnum.Forward;
                        pipeline10_13.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline10_13.Direction = OrientationEnum.Reverse;
                    }
                    #endregion
                    #region вҳ… Вя Heat Mode Вя
                    // In the merged heating case pipeline10_11 is also reversed.
                    // SysDiagram_MsExvD3 can repaint this same pipe afterwards.
                    if ((value != 0) && iduRunmode_1 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))   // [мҲҳм • : 4-2]
                    {
                        // Liquid Pipe
                        pipeline10_6.Stop();    // Liquid Pipe
                        pipeline10_4.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline10_4.Direction = OrientationEnum.Reverse;
                        pipeline10_5.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline10_5.Direction = OrientationEnum.Reverse;
                        pipeline10_7.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline10_7.Direction = OrientationEnum.Reverse;
                        pipeline10_11.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline10_11.Direction = OrientationEnum.Reverse;
                    }
                    #endregion
                }
                else
                {
                    #region вҳ… ZERO MODE
                    // When Ms_Merge_1 is false, iduRunmode_2 replaces iduRunmode_1 in every test.
                    // The rules match the merged branch, except that pipeline10_13 is never
                    // touched.
                    if (iduRunmode_2 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                    {
                        pipeline10_4.Stop();
                        pipeline10_5.Stop();
                        pipeline10_6.Stop();
                        pipeline10_7.Stop();
                    }
                    #endregion

                    #region вҳ… Cool Mode
                    // The closed cooling case stops pipeline10_11 as well, but not pipeline10_13.
                    if ((value == 0) && SystemRunmode_cool.Contains(iduRunmode_2))
                    {
                        // Liquid Pipe
                        pipeline10_4.Stop();    // Liquid Pipe
                        pipeline10_5.Stop();    // Liquid Pipe
                        pipeline10_6.Stop();    // Liquid Pipe
                        pipeline10_7.Stop();    // Liquid Pipe
                        pipeline10_11.Stop();   // Liquid Pipe
                    }

                    #endregion
                    #region вҳ… Heat Mode
                    if ((value == 0) && (iduRunmode_2 == SystemDiagramRunmode.制热))
                    {
                        // Liquid Pipe
                        pipeline10_4.Stop();    // Liquid Pipe
                        pipeline10_5.Stop();    // Liquid Pipe
                        pipeline10_6.Stop();    // Liquid Pipe
                        pipeline10_7.Stop();    // Liquid Pipe
                    }
                    #endregion

                    #region вҳ… Вч Cool Mode Вч
                    // The open cooling case lights pipes 10_6, 10_7 and 10_11 forward, as in the
                    // merged branch, without pipeline10_13.
                    if ((value != 0) && SystemRunmode_cool.Contains(iduRunmode_2) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline10_4.Stop();    // Liquid Pipe
                        pipeline10_5.Stop();    // Liquid Pipe
                        pipeline10_6.SetColor = colorHeat_Shallow;   // Liquid Pipe
                        pipeline10_6.Direction = OrientationEnum.Forward;
                        pipeline10_7.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline10_7.Direction = OrientationEnum.Forward;
                        pipeline10_11.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline10_11.Direction = OrientationEnum.Forward;
                    }
                    #endregion
                    #region вҳ… Вя Heat Mode Вя
                    // In the unmerged heating case pipeline10_11 is not changed, so it keeps
                    // whatever an earlier call set.
                    if ((value != 0) && iduRunmode_2 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))   // [мҲҳм • : 4-2]
                    {
                        // Liquid Pipe
                        pipeline10_6.Stop();    // Liquid Pipe
                        pipeline10_4.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline10_4.Direction = OrientationEnum.Reverse;
                        pipeline10_5.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline10_5.Direction = OrientationEnum.Reverse;
                        pipeline10_7.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline10_7.Direction = OrientationEnum.Reverse;
                    }
                    #endregion
                }
                #endregion
            }));
        }
        #endregion

        #region вҳ… Вҝ Sys_Ms_EXVD2(Port#D2) | 101. EXV 1B (Port#D2) Hot Gas Bypass пЈ§/пЈЁ² Вҝ | 9. LIQUID PIPING (PIPELINE9_1~3) 
        /// <summary>
        /// Applies the 2250 rule of SysDiagram_MsExvD1 to pipeline10_1 to 10_3, with the run mode
        /// picked by Ms_Merge_1 as in SysDiagram_MsExvC2. The merged branch also drives
        /// pipeline10_14 and, in cooling, pipeline9_11 from group 9.
        /// </summary>
        private void SysDiagram_MsExvD2(int value)
        {
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                #region вҳ… 10. LIQUID PIPING(PIPLELINE10_1~4) [101пЈ§ EXV1B (Port#1B) Hot Gas Bypass пЈ§/пЈЁ² Вҝ вҝ 106пЈ§ EXV2 (Port#C2) ЕдЈЁҒB]
                if (Ms_Merge_1)
                {
                    #region вҳ… ZERO MODE
                    if (iduRunmode_1 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                    {
                        pipeline10_1.Stop();
                        pipeline10_2.Stop();
                        pipeline10_3.Stop();
                        // pipeline10_14 is stopped only in the merged branch; the unmerged branch
                        // never touches it.
                        pipeline10_14.Stop();
                    }
                    #endregion

                    #region вҳ… Cool Mode
                    // At 2250 in cooling, only pipeline10_2 is live, reversed in cool colour;
                    // pipeline10_14 is left as it was.
                    if ((value == 2250) && SystemRunmode_cool.Contains(iduRunmode_1) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline10_1.Stop();   // Liquid Pipe
                        pipeline10_3.Stop();   // Liquid Pipe
                        pipeline10_2.SetColor = colorCool; // Liquid Pipe
                        pipeline10_2.Direction = OrientationEnum.Reverse;
                    }
                    #endregion
                    #region вҳ… Heat Mode
                    // At 2250 in heating, only pipeline10_3 is live, in the deep heat colour.
                    if ((value == 2250) && iduRunmode_1 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))   // [мҲҳм • : 4-2]
                    {
                        // Liquid Pipe
                        pipeline10_1.Stop();   // Liquid Pipe
                        pipeline10_2.Stop();   // Liquid Pipe
                        pipeline10_3.SetColor = colorHeat_Deep;    // Liquid Pipe
                        pipeline10_3.Direction = OrientationEnum.Forward;
                    }
                    #endregion

                    #region вҳ… Вч Cool Mode Вч
                    // Besides this group, this case paints pipeline9_11 forward in shallow heat.
                    // If SysDiagram_MsExvC1 then runs with a closed valve in cooling, it stops
                    // that pipe again, so the method called last sets its look.
                    if ((value != 2250) && SystemRunmode_cool.Contains(iduRunmode_1) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline10_3.Stop();   // Liquid Pipe
                        pipeline10_1.SetColor = colorCool; // Liquid Pipe
                        pipeline10_1.Direction = OrientationEnum.Reverse;
                        pipeline10_2.SetColor = colorCool; // Liquid Pipe
                        pipeline10_2.Direction = OrientationEnum.Reverse;
                        pipeline10_14.SetColor = colorCool;    // Liquid Pipe
                        pipeline10_14.Direction = OrientationEnum.Forward;
                        pipeline9_11.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline9_11.Direction = OrientationEnum.Forward;

                    }
                    #endregion
                    #region вҳ… Вя Heat Mode Вя
                    // In heating, pipeline10_14 reverses while 10_2 and 10_3 flow forward;
                    // pipeline9_11 is not changed in this case.
                    if ((value != 2250) && iduRunmode_1 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))   // [мҲҳм • : 4-2]
                    {
                        // Liquid Pipe
                        pipeline10_1.Stop();   // Liquid Pipe
                        pipeline10_2.SetColor = colorHeat_Deep;    // Liquid Pipe
                        pipeline10_2.Direction = OrientationEnum.Forward;
                        pipeline10_3.SetColor = colorHeat_Deep;    // Liquid Pipe
                        pipeline10_3.Direction = OrientationEnum.Forward;
                        pipeline10_14.SetColor = colorHeat_Deep;    // Liquid Pipe
                        pipeline10_14.Direction = OrientationEnum.Reverse;
                    }
                    #endregion

                }
                else
                {
                    #region вҳ… ZERO MODE
                    // When Ms_Merge_1 is false, iduRunmode_2 drives the same three pipes, and
                    // pipeline10_14 and pipeline9_11 are not touched.
                    if (iduRunmode_2 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                    {
                        pipeline10_1.Stop();
                        pipeline10_2.Stop();
                        pipeline10_3.Stop();
                    }
                    #endregion

                    #region вҳ… Cool Mode
                    if ((value == 2250) && SystemRunmode_cool.Contains(iduRunmode_2) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline10_1.Stop();   // Liquid Pipe
                        pipeline10_3.Stop();   // Liquid Pipe
                        pipeline10_2.SetColor = colorCool; // Liquid Pipe
                        pipeline10_2.Direction = OrientationEnum.Reverse;
                    }
                    #endregion
                    #region вҳ… Heat Mode
                    // At 2250 in heating in the unmerged branch, only pipeline10_3 is live, as in
                    // the merged branch.
                    if ((value == 2250) && iduRunmode_2 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline10_1.Stop();   // Liquid Pipe
                        pipeline10_2.Stop();   // Liquid Pipe
                        pipeline10_3.SetColor = colorHeat_Deep;    // Liquid Pipe
                        pipeline10_3.Direction = OrientationEnum.Forward;
                    }
                    #endregion

                    #region вҳ… Вч Cool Mode Вч
                    // Any value other than 2250 in cooling makes 10_1 and 10_2 run reversed in
                    // cool colour.
                    if ((value != 2250) && SystemRunmode_cool.Contains(iduRunmode_2) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline10_3.Stop();   // Liquid Pipe
                        pipeline10_1.SetColor = colorCool; // Liquid Pipe
                        pipeline10_1.Direction = OrientationEnum.Reverse;
                        pipeline10_2.SetColor = colorCool; // Liquid Pipe
                        pipeline10_2.Direction = OrientationEnum.Reverse;
                    }
                    #endregion
                    #region вҳ… Вя Heat Mode Вя
                    // Any value other than 2250 in heating stops 10_1 and makes 10_2 and 10_3 flow
                    // forward in deep heat.
                    if ((value != 2250) && iduRunmode_2 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline10_1.Stop();   // Liquid Pipe
                        pipeline10_2.SetColor = colorHeat_Deep;    // Liquid Pipe
                        pipeline10_2.Direction = OrientationEnum.Forward;
                        pipeline10_3.SetColor = colorHeat_Deep;    // Liquid Pipe
                        pipeline10_3.Direction = OrientationEnum.Forward;
                    }
                    #endregion
                }
                #endregion
            }));
        }
        #endregion

        #region вҳ… Sys_Ms_EXVC3(Port#C3) | 105-4 . EXV 5 (Port#5) ЕдЈЁҒB + Y2-C | 9. LIQUID PIPING (PIPLELINE9_5~7)

        /// <summary>
        /// Applies the closed/open rules of SysDiagram_MsExvC1 to liquid group 11, keyed by
        /// Ms_Merge_2. When it is true, iduRunmode_2 governs and pipeline11_13 is also driven in
        /// cooling; when it is false, iduRunmode_3 governs.
        /// </summary>
        private void SysDiagram_MsExvC3(int value)
        {
            this.Dispatcher.Invoke(new System.Action(() =>
            {

                #region вҳ… 11. LIQUID PIPING(PIPLELINE11_4~7) | 2. [106пЈ§ EXV2 (Port#C2) ЕдЈЁҒB] [101пЈ§ EXV1B (Port#1B) Hot Gas Bypass пЈ§/пЈЁ² Вҝ вҝ 106пЈ§ EXV2 (Port#C2) ЕдЈЁҒB] | 105пЈ§ EXV 5 (Port#5) ЕдЈЁҒB[+Y2-C]

                #region вҳ… Вҝ Merge 2 ON Вҝ

                // Ms_Merge_2 is read once per call, so all tests below use one run mode.
                if (Ms_Merge_2)
                {
                    #region вҳ… ZERO MODE
                    // The reset stops 11_4 to 11_7; pipeline11_11 and pipeline11_13 are not reset
                    // here.
                    if (iduRunmode_2 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                    {
                        pipeline11_4.Stop();
                        pipeline11_5.Stop();
                        pipeline11_6.Stop();
                        pipeline11_7.Stop();
                    }
                    #endregion
                    #region вҳ… Cool Mode
                    // A closed valve in cooling stops pipeline11_11 along with the four main
                    // pipes, without checking the compressors.
                    if ((value == 0) && SystemRunmode_cool.Contains(iduRunmode_2))
                    {

                        // Liquid Pipe
                        pipeline11_4.Stop();    // Liquid Pipe
                        pipeline11_5.Stop();    // Liquid Pipe
                        pipeline11_6.Stop();    // Liquid Pipe
                        pipeline11_7.Stop();    // Liquid Pipe
                        pipeline11_11.Stop();   // Liquid Pipe
                    }
                    #endregion
                    #region вҳ… Heat Mode
                    if ((value == 0) && (iduRunmode_2 == SystemDiagramRunmode.制热))
                    {
                        // Liquid Pipe
                        pipeline11_4.Stop();    // Liquid Pipe
                        pipeline11_5.Stop();    // Liquid Pipe
                        pipeline11_6.Stop();    // Liquid Pipe
                        pipeline11_7.Stop();    // Liquid Pipe
                    }
                    #endregion

                    #region вҳ… Вч Cool Mode Вч
                    // pipeline11_13 gets its reverse flow only in this block of the method.
                    if ((value != 0) && SystemRunmode_cool.Contains(iduRunmode_2) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline11_4.Stop();    // Liquid Pipe
                        pipeline11_5.Stop();    // Liquid Pipe
                        pipeline11_6.SetColor = colorHeat_Shallow;   // Liquid Pipe
                        pipeline11_6.Direction = OrientationEnum.Forward;
                        pipeline11_7.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline11_7.Direction = OrientationEnum.Forward;
                        pipeline11_11.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline11_11.Direction = OrientationEnum.Forward;
                        pipeline11_13.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline11_13.Direction = OrientationEnum.Reverse;
                    }
                    #endregion
                    #region вҳ… Вя Heat Mode Вя
                    // In heating, 11_4, 11_5 and 11_7 reverse and 11_6 stops; this case changes
                    // neither 11_11 nor 11_13.
                    if ((value != 0) && iduRunmode_2 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))   // [мҲҳм • : 4-2]
                    {
                        // Liquid Pipe
                        pipeline11_6.Stop();    // Liquid Pipe
                        pipeline11_4.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline11_4.Direction = OrientationEnum.Reverse;
                        pipeline11_5.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline11_5.Direction = OrientationEnum.Reverse;
                        pipeline11_7.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline11_7.Direction = OrientationEnum.Reverse;
                    }
                    #endregion
                }

                #endregion

                #region вҳ… Вҝ Merge 2 OFF Вҝ

                else
                {

                    #region вҳ… ZERO MODE
                    // When Ms_Merge_2 is false, every test reads iduRunmode_3 instead of
                    // iduRunmode_2.
                    if (iduRunmode_3 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                    {
                        pipeline11_4.Stop();
                        pipeline11_5.Stop();
                        pipeline11_6.Stop();
                        pipeline11_7.Stop();
                    }
                    #endregion


                    #region вҳ… Cool Mode
                    // The closed cooling case stops pipeline11_11 along with the four main pipes.
                    if ((value == 0) && SystemRunmode_cool.Contains(iduRunmode_3))
                    {

                        // Liquid Pipe
                        pipeline11_4.Stop();    // Liquid Pipe
                        pipeline11_5.Stop();    // Liquid Pipe
                        pipeline11_6.Stop();    // Liquid Pipe
                        pipeline11_7.Stop();    // Liquid Pipe
                        pipeline11_11.Stop();   // Liquid Pipe
                    }
                    #endregion
                    #region вҳ… Heat Mode
                    if ((value == 0) && (iduRunmode_3 == SystemDiagramRunmode.制热))
                    {
                        // Liquid Pipe
                        pipeline11_4.Stop();    // Liquid Pipe
                        pipeline11_5.Stop();    // Liquid Pipe
                        pipeline11_6.Stop();    // Liquid Pipe
                        pipeline11_7.Stop();    // Liquid Pipe
                    }
                    #endregion

                    #region вҳ… Вч Cool Mode Вч
                    // The open cooling case lights 11_6, 11_7 and 11_11 forward, without
                    // pipeline11_13.
                    if ((value != 0) && SystemRunmode_cool.Contains(iduRunmode_3) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline11_4.Stop();    // Liquid Pipe
                        pipeline11_5.Stop();    // Liquid Pipe
                        pipeline11_6.SetColor = colorHeat_Shallow;   // Liquid Pipe
                        pipeline11_6.Direction = OrientationEnum.Forward;
                        pipeline11_7.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline11_7.Direction = OrientationEnum.Forward;
                        pipeline11_11.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline11_11.Direction = OrientationEnum.Forward;
                    }
                    #endregion
                    #region вҳ… Вя Heat Mode Вя
                    // The unmerged heating case has the same pipes and directions as the merged
                    // one.
                    if ((value != 0) && iduRunmode_3 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))   // [мҲҳм • : 4-2]
                    {
                        // Liquid Pipe
                        pipeline11_6.Stop();    // Liquid Pipe
                        pipeline11_4.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline11_4.Direction = OrientationEnum.Reverse;
                        pipeline11_5.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline11_5.Direction = OrientationEnum.Reverse;
                        pipeline11_7.SetColor = colorHeat_Shallow; // Liquid Pipe
                        pipeline11_7.Direction = OrientationEnum.Reverse;
                    }
                    #endregion
                }

                #endregion

                #endregion
            }));
        }
        #endregion

        #region вҳ… Sys_Ms_EXVD3(Port#D3) | 103. EXV2A (Port#D3) Hot Gas Bypass пЈ§/пЈЁ² | 9. LIQUID PIPING (PIPELINE9_1~3)

        /// <summary>
        /// Applies the 2250 rule of SysDiagram_MsExvD1 to pipeline11_1 to 11_3. Ms_Merge_2 picks
        /// the run mode: iduRunmode_2 when true, iduRunmode_3 when false. The merged branch also
        /// drives pipeline11_14 and, in cooling, pipeline10_11 from group 10.
        /// </summary>
        private void SysDiagram_MsExvD3(int value)
        {
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                #region вҳ… 11. LIQUID PIPING(PIPLELINE11_1~4) | 101пЈ§ EXV1B (Port#1B) Hot Gas Bypass пЈ§/пЈЁ² Вҝ вҝ 106пЈ§ EXV2 (Port#C2) ЕдЈЁҒB Вҝ | 105пЈ§ EXV 5 (Port#5) ЕдЈЁҒB[+Y2-C] 

                #region вҳ… Вҝ Merge 2 ON Вҝ
                if (Ms_Merge_2)
                {
                    #region вҳ… ZERO MODE
                    if (iduRunmode_2 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                    {
                        pipeline11_1.Stop();
                        pipeline11_2.Stop();
                        pipeline11_3.Stop();
                        // pipeline11_14 is reset only when merged; the unmerged branch leaves it
                        // alone.
                        pipeline11_14.Stop();
                    }
                    #endregion

                    #region вҳ… Cool Mode
                    // At 2250 in cooling, only pipeline11_2 is live, reversed in cool colour.
                    if ((value == 2250) && SystemRunmode_cool.Contains(iduRunmode_2) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline11_1.Stop();   // Liquid Pipe
                        pipeline11_3.Stop();   // Liquid Pipe
                        pipeline11_2.SetColor = colorCool; // Liquid Pipe
                        pipeline11_2.Direction = OrientationEnum.Reverse;
                    }
                    #endregion
                    #region вҳ… Heat Mode
                    // At 2250 in heating, only pipeline11_3 is live, in the deep heat colour.
                    if ((value == 2250) && iduRunmode_2 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))   // [мҲҳм • : 4-2]
                    {
                        // Liquid Pipe
                        pipeline11_1.Stop();   // Liquid Pipe
                        pipeline11_2.Stop();   // Liquid Pipe
                        pipeline11_3.SetColor = colorHeat_Deep;    // Liquid Pipe
                        pipeline11_3.Direction = OrientationEnum.Forward;
                    }
                    #endregion

                    #region вҳ… Вч Cool Mode Вч
                    // Any value other than 2250 in cooling: 11_1 and 11_2 run reversed in cool
                    // colour, and 11_14 runs forward.
                    if ((value != 2250) && SystemRunmode_cool.Contains(iduRunmode_2) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline11_3.Stop();   // Liquid Pipe
                        pipeline11_1.SetColor = colorCool; // Liquid Pipe
                        pipeline11_1.Direction = OrientationEnum.Reverse;
                        pipeline11_2.SetColor = colorCool; // Liquid Pipe
                        pipeline11_2.Direction = OrientationEnum.Reverse;
                        pipeline11_14.SetColor = colorCool;    // Liquid Pipe
                        pipeline11_14.Direction = OrientationEnum.Forward;
                        // This writes pipeline10_11, which SysDiagram_MsExvC2 also drives, so the
                        // method that runs last sets its colour and direction.
                        pipeline10_11.SetColor = colorHeat_Shallow;    // Liquid Pipe
                        pipeline10_11.Direction = OrientationEnum.Forward;
                    }
                    #endregion
                    #region вҳ… Вя Heat Mode Вя
                    // Any value other than 2250 in heating: 11_2 and 11_3 flow forward in deep
                    // heat, 11_14 runs reversed, and 11_1 stops; pipeline10_11 is not changed.
                    if ((value != 2250) && iduRunmode_2 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))   // [мҲҳм • : 4-2]
                    {
                        // Liquid Pipe
                        pipeline11_1.Stop();   // Liquid Pipe
                        pipeline11_2.SetColor = colorHeat_Deep;    // Liquid Pipe
                        pipeline11_2.Direction = OrientationEnum.Forward;
                        pipeline11_3.SetColor = colorHeat_Deep;    // Liquid Pipe
                        pipeline11_3.Direction = OrientationEnum.Forward;
                        pipeline11_14.SetColor = colorHeat_Deep;    // Liquid Pipe
                        pipeline11_14.Direction = OrientationEnum.Reverse;
                    }
                    #endregion
                }
                #endregion
                #region вҳ… Вҝ Merge 2 OFF Вҝ
                else
                {
                    #region вҳ… ZERO MODE
                    // When Ms_Merge_2 is false, iduRunmode_3 drives the same three pipes, and
                    // neither pipeline11_14 nor pipeline10_11 is touched.
                    if (iduRunmode_3 == SystemDiagramRunmode.关机 || (Odu_CompressorSpeed1 <= 0 && Odu_CompressorSpeed2 <= 0))
                    {
                        pipeline11_1.Stop();
                        pipeline11_2.Stop();
                        pipeline11_3.Stop();
                    }
                    #endregion

                    #region вҳ… Cool Mode
                    // At 2250 in cooling in the unmerged branch, only pipeline11_2 stays live.
                    if ((value == 2250) && SystemRunmode_cool.Contains(iduRunmode_3) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline11_1.Stop();   // Liquid Pipe
                        pipeline11_3.Stop();   // Liquid Pipe
                        pipeline11_2.SetColor = colorCool; // Liquid Pipe
                        pipeline11_2.Direction = OrientationEnum.Reverse;
                    }
                    #endregion
                    #region вҳ… Heat Mode
                    if ((value == 2250) && iduRunmode_3 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline11_1.Stop();   // Liquid Pipe
                        pipeline11_2.Stop();   // Liquid Pipe
                        pipeline11_3.SetColor = colorHeat_Deep;    // Liquid Pipe
                        pipeline11_3.Direction = OrientationEnum.Forward;
                    }
                    #endregion

                    #region вҳ… Вч Cool Mode Вч
                    // Any value other than 2250 in cooling makes 11_1 and 11_2 run reversed in
                    // cool colour; 11_3 stops.
                    if ((value != 2250) && SystemRunmode_cool.Contains(iduRunmode_3) && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline11_3.Stop();   // Liquid Pipe
                        pipeline11_1.SetColor = colorCool; // Liquid Pipe
                        pipeline11_1.Direction = OrientationEnum.Reverse;
                        pipeline11_2.SetColor = colorCool; // Liquid Pipe
                        pipeline11_2.Direction = OrientationEnum.Reverse;
                    }
                    #endregion
                    #region вҳ… Вя Heat Mode Вя
                    // Any value other than 2250 in heating stops 11_1 and makes 11_2 and 11_3 flow
                    // forward in deep heat.
                    if ((value != 2250) && iduRunmode_3 == SystemDiagramRunmode.制热 && (Odu_CompressorSpeed1 > 0 || Odu_CompressorSpeed2 > 0))
                    {
                        // Liquid Pipe
                        pipeline11_1.Stop();   // Liquid Pipe
                        pipeline11_2.SetColor = colorHeat_Deep;    // Liquid Pipe
                        pipeline11_2.Direction = OrientationEnum.Forward;
                        pipeline11_3.SetColor = colorHeat_Deep;    // Liquid Pipe
                        pipeline11_3.Direction = OrientationEnum.Forward;
                    }
                    #endregion
                }
                #endregion
                #endregion
            }));
        }
        #endregion

        #endregion
    }
}
