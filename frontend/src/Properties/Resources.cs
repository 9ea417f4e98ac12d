/*
 * Serves the embedded images and spreadsheet templates by loading each manifest resource on demand
 * through Open, the single lookup point. Image decodes a resource into a bitmap and copies it,
 * while Bytes copies a resource into a byte array. Every property is a getter that calls one of
 * them, so nothing is cached and each access reads the resource again. Each caller receives a
 * fresh object and owns it, so a returned bitmap should be disposed once it is no longer needed,
 * and changing a returned array affects no other caller.
 */
using System.Drawing;
using System.IO;

namespace frontend.Properties
{
    /// <summary>
    /// The program's images and Excel templates, embedded from Resources/ under their file names. The images are
    /// blank placeholders; Modbus_RTU_Default and Modbus_TCP_Default are the point-table templates (header row with
    /// the columns ExcelEx.ReadModbusConfigFiles / ReadModbusTcpConfigFiles read).
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Looks the name up in this assembly's manifest exactly as given, with no namespace prefix
        /// added, so it matches only a resource embedded under that bare file name, and the lookup
        /// is case-sensitive. When no resource has that name the result is null, so Image fails
        /// while constructing the bitmap and Bytes throws a NullReferenceException at CopyTo.
        /// </summary>
        private static Stream Open(string file) => typeof(Resources).Assembly.GetManifestResourceStream(file);

        /// <summary>A new bitmap each call, copied so that it does not depend on the resource stream.</summary>
        private static Bitmap Image(string file)
        {
            // GDI+ requires the stream a bitmap was created from to stay open for the bitmap's
            // lifetime, so the decoded bitmap b is only kept long enough to be copied.
            using (Stream s = Open(file))
            using (var b = new Bitmap(s))
            {
                // The copy holds its own pixel data, so it stays valid after the using blocks
                // dispose both the stream and b; returning b itself would hand out a bitmap whose
                // stream is already closed.
                return new Bitmap(b);
            }
        }

        /// <summary>
        /// Reads a whole resource into a new array on each call; the Excel templates are loaded
        /// this way.
        /// </summary>
        private static byte[] Bytes(string file)
        {
            // The MemoryStream grows as needed, so the resource length need not be known in
            // advance, and both streams are disposed once the array has been taken.
            using (Stream s = Open(file))
            using (var m = new MemoryStream())
            {
                // CopyTo starts from the stream's current position, which is the start here
                // because the stream has just been opened.
                s.CopyTo(m);
                // ToArray returns only the bytes written, not the stream's larger internal buffer,
                // so the array length equals the resource size.
                return m.ToArray();
            }
        }

        /// <summary>
        /// Each bitmap property decodes its PNG again on every access, so code that reads the same
        /// property repeatedly, for example on every redraw, pays for a decode each time and gets
        /// distinct bitmap objects that are unequal by reference.
        /// </summary>
        internal static Bitmap Control_icon_send_out => Image("Control_icon_send_out.png");
        internal static Bitmap Control_icon_send_out_1 => Image("Control_icon_send_out_1.png");
        /// <summary>
        /// CurveLineStyle0 to CurveLineStyle4 are separate properties rather than an indexed
        /// lookup, so a caller that picks one by number has to map the number to a property itself.
        /// </summary>
        internal static Bitmap CurveLineStyle0 => Image("CurveLineStyle0.png");
        internal static Bitmap CurveLineStyle1 => Image("CurveLineStyle1.png");
        internal static Bitmap CurveLineStyle2 => Image("CurveLineStyle2.png");
        internal static Bitmap CurveLineStyle3 => Image("CurveLineStyle3.png");
        internal static Bitmap CurveLineStyle4 => Image("CurveLineStyle4.png");
        /// <summary>
        /// Several images come in _off/_on pairs like this one; each half is an independent
        /// resource, so adding a state means embedding a new file and adding a matching property.
        /// </summary>
        internal static Bitmap HPS_off => Image("HPS_off.png");
        internal static Bitmap HPS_on => Image("HPS_on.png");
        internal static Bitmap IDU_COND => Image("IDU_COND.png");
        internal static Bitmap IDU_Dry => Image("IDU_Dry.png");
        internal static Bitmap IDU_EVAP => Image("IDU_EVAP.png");
        internal static Bitmap IDU_Fan => Image("IDU_Fan.png");
        internal static Bitmap IDU_off => Image("IDU_off.png");
        internal static Bitmap LPS_off => Image("LPS_off.png");
        internal static Bitmap LPS_on => Image("LPS_on.png");
        /// <summary>
        /// The template properties return the raw .xlsx bytes rather than a parsed workbook; each
        /// access yields a new array, so a caller may write out or modify it without affecting
        /// later reads.
        /// </summary>
        internal static byte[] Modbus_RTU_Default => Bytes("Modbus_RTU_Default.xlsx");
        /// <summary>
        /// Loaded by the same path as Modbus_RTU_Default; the two templates differ only in the
        /// resource they name.
        /// </summary>
        internal static byte[] Modbus_TCP_Default => Bytes("Modbus_TCP_Default.xlsx");
        internal static Bitmap Solenoid_valve1_off => Image("Solenoid_valve1_off.png");
        internal static Bitmap Solenoid_valve1_on => Image("Solenoid_valve1_on.png");
        internal static Bitmap Solenoid_valve2_off => Image("Solenoid_valve2_off.png");
        internal static Bitmap Solenoid_valve2_on => Image("Solenoid_valve2_on.png");
        internal static Bitmap Solenoid_valve3_off => Image("Solenoid_valve3_off.png");
        internal static Bitmap Solenoid_valve3_on => Image("Solenoid_valve3_on.png");
        internal static Bitmap Solenoid_valve4_off => Image("Solenoid_valve4_off.png");
        internal static Bitmap Solenoid_valve4_on => Image("Solenoid_valve4_on.png");
        internal static Bitmap System_icon_open_2x => Image("System_icon_open_2x.png");
        internal static Bitmap Up_down_icon_1 => Image("Up_down_icon_1.png");
        internal static Bitmap Up_down_icon_2 => Image("Up_down_icon_2.png");
        internal static Bitmap Up_down_icon_3 => Image("Up_down_icon_3.png");
        internal static Bitmap Up_down_icon_4 => Image("Up_down_icon_4.png");
        internal static Bitmap Up_down_icon_5 => Image("Up_down_icon_5.png");
        internal static Bitmap Up_down_icon_auto => Image("Up_down_icon_auto.png");
        internal static Bitmap Up_down_icon_off => Image("Up_down_icon_off.png");
        internal static Bitmap about_icon_1 => Image("about_icon_1.png");
        internal static Bitmap about_icon_2 => Image("about_icon_2.png");
        internal static Bitmap about_icon_3 => Image("about_icon_3.png");
        internal static Bitmap about_icon_4 => Image("about_icon_4.png");
        internal static Bitmap about_icon_5 => Image("about_icon_5.png");
        internal static Bitmap about_icon_auto => Image("about_icon_auto.png");
        internal static Bitmap about_icon_off => Image("about_icon_off.png");
        internal static Bitmap assembly_icon_lock_off => Image("assembly_icon_lock_off.png");
        internal static Bitmap assembly_icon_lock_on => Image("assembly_icon_lock_on.png");
        internal static Bitmap assembly_icon_switch_off => Image("assembly_icon_switch_off.png");
        internal static Bitmap assembly_icon_switch_on => Image("assembly_icon_switch_on.png");
        internal static Bitmap capillary2_off => Image("capillary2_off.png");
        internal static Bitmap capillary2_on => Image("capillary2_on.png");
        internal static Bitmap capillary_off => Image("capillary_off.png");
        internal static Bitmap capillary_on => Image("capillary_on.png");
        internal static Bitmap condenser_Evap => Image("condenser_Evap.png");
        internal static Bitmap condenser_cond => Image("condenser_cond.png");
        internal static Bitmap condenser_off => Image("condenser_off.png");
        /// <summary>
        /// The device_icon_ names are kept exactly as the embedded files are named, so renaming
        /// either the file or the string alone breaks the lookup.
        /// </summary>
        internal static Bitmap device_icon_Air_CGen2 => Image("device_icon_Air_CGen2.png");
        internal static Bitmap device_icon_American_air_duct_thin => Image("device_icon_American_air_duct_thin.png");
        internal static Bitmap device_icon_Console => Image("device_icon_Console.png");
        internal static Bitmap device_icon_Control_box => Image("device_icon_Control_box.png");
        internal static Bitmap device_icon_DX_AHU => Image("device_icon_DX_AHU.png");
        internal static Bitmap device_icon_HRV => Image("device_icon_HRV.png");
        internal static Bitmap device_icon_S_M_DUCT => Image("device_icon_S_M_DUCT.png");
        internal static Bitmap device_icon_Small => Image("device_icon_Small.png");
        internal static Bitmap device_icon_big => Image("device_icon_big.png");
        internal static Bitmap device_icon_by_outlet_air_temperature => Image("device_icon_by_outlet_air_temperature.png");
        internal static Bitmap device_icon_cabinet => Image("device_icon_cabinet.png");
        internal static Bitmap device_icon_high_pressure => Image("device_icon_high_pressure.png");
        internal static Bitmap device_icon_high_temperature_hydraulic_module => Image("device_icon_high_temperature_hydraulic_module.png");
        internal static Bitmap device_icon_himidifier => Image("device_icon_himidifier.png");
        internal static Bitmap device_icon_jalnetro_new_fan => Image("device_icon_jalnetro_new_fan.png");
        internal static Bitmap device_icon_liangmianchufeng => Image("device_icon_liangmianchufeng.png");
        internal static Bitmap device_icon_lishianzhuang => Image("device_icon_lishianzhuang.png");
        internal static Bitmap device_icon_lishimingzhuang => Image("device_icon_lishimingzhuang.png");
        internal static Bitmap device_icon_low_pressure => Image("device_icon_low_pressure.png");
        internal static Bitmap device_icon_medium_pressure => Image("device_icon_medium_pressure.png");
        internal static Bitmap device_icon_new_fan => Image("device_icon_new_fan.png");
        internal static Bitmap device_icon_pedestal_crane => Image("device_icon_pedestal_crane.png");
        internal static Bitmap device_icon_small_new_fan => Image("device_icon_small_new_fan.png");
        internal static Bitmap device_icon_t3_new_fan => Image("device_icon_t3_new_fan.png");
        internal static Bitmap device_icon_tuo => Image("device_icon_tuo.png");
        internal static Bitmap device_icon_wall => Image("device_icon_wall.png");
        internal static Bitmap device_icon_yimianchufeng => Image("device_icon_yimianchufeng.png");
        internal static Bitmap four_way_valve_off => Image("four_way_valve_off.png");
        internal static Bitmap four_way_valve_on => Image("four_way_valve_on.png");
        /// <summary>
        /// The home_button and home_icon entries come in pairs told apart by suffixes such as
        /// off/on or _s; the 2x in a name is part of the resource name and not a scaling applied
        /// here.
        /// </summary>
        internal static Bitmap home_button_icon_off2x => Image("home_button_icon_off2x.png");
        internal static Bitmap home_button_icon_on2x => Image("home_button_icon_on2x.png");
        internal static Bitmap home_icon_data2x => Image("home_icon_data2x.png");
        internal static Bitmap home_icon_data_s2x => Image("home_icon_data_s2x.png");
        internal static Bitmap home_icon_diagnosis2x => Image("home_icon_diagnosis2x.png");
        internal static Bitmap home_icon_diagnosis_s2x => Image("home_icon_diagnosis_s2x.png");
        internal static Bitmap home_icon_help2x => Image("home_icon_help2x.png");
        internal static Bitmap home_icon_help_s2x => Image("home_icon_help_s2x.png");
        internal static Bitmap home_icon_monitor2x => Image("home_icon_monitor2x.png");
        internal static Bitmap home_icon_monitor_s2x => Image("home_icon_monitor_s2x.png");
        internal static Bitmap home_icon_open2x => Image("home_icon_open2x.png");
        internal static Bitmap home_icon_set2x => Image("home_icon_set2x.png");
        internal static Bitmap home_icon_set_s2x => Image("home_icon_set_s2x.png");
        internal static Bitmap home_icon_shrink => Image("home_icon_shrink.png");
        /// <summary>
        /// home_icon_upgrade_0 and home_icon_upgrade_1 are two separate resources, and choosing
        /// between them by a number is left to callers.
        /// </summary>
        internal static Bitmap home_icon_upgrade_0 => Image("home_icon_upgrade_0.png");
        internal static Bitmap home_icon_upgrade_1 => Image("home_icon_upgrade_1.png");
        internal static Bitmap icon_Select_0 => Image("icon_Select_0.png");
        internal static Bitmap icon_Select_1 => Image("icon_Select_1.png");
        internal static Bitmap icon_diagnosis_abnormal => Image("icon_diagnosis_abnormal.png");
        internal static Bitmap icon_diagnosis_normal => Image("icon_diagnosis_normal.png");
        internal static Bitmap icon_locking => Image("icon_locking.png");
        internal static Bitmap icon_magnify => Image("icon_magnify.png");
        internal static Bitmap icon_plus_0 => Image("icon_plus_0.png");
        internal static Bitmap icon_plus_1 => Image("icon_plus_1.png");
        internal static Bitmap icon_pull_down3x => Image("icon_pull_down3x.png");
        internal static Bitmap icon_reduce_0 => Image("icon_reduce_0.png");
        internal static Bitmap icon_reduce_1 => Image("icon_reduce_1.png");
        internal static Bitmap icon_retract3x => Image("icon_retract3x.png");
        internal static Bitmap icon_shrink => Image("icon_shrink.png");
        internal static Bitmap icon_unlock => Image("icon_unlock.png");
        internal static Bitmap idu => Image("idu.png");
        internal static Bitmap line1 => Image("line1.png");
        internal static Bitmap line2 => Image("line2.png");
        internal static Bitmap line3 => Image("line3.png");
        internal static Bitmap line4 => Image("line4.png");
        internal static Bitmap line5 => Image("line5.png");
        /// <summary>
        /// The mode icons are paired by the _n and _s suffixes; each variant is its own file, so
        /// both halves must be embedded for a pair to load.
        /// </summary>
        internal static Bitmap mode_icon_Auto_n => Image("mode_icon_Auto_n.png");
        internal static Bitmap mode_icon_Auto_s => Image("mode_icon_Auto_s.png");
        internal static Bitmap mode_icon_cool_n => Image("mode_icon_cool_n.png");
        internal static Bitmap mode_icon_cool_s => Image("mode_icon_cool_s.png");
        internal static Bitmap mode_icon_dry_n => Image("mode_icon_dry_n.png");
        internal static Bitmap mode_icon_dry_s => Image("mode_icon_dry_s.png");
        internal static Bitmap mode_icon_fan_n => Image("mode_icon_fan_n.png");
        internal static Bitmap mode_icon_fan_s => Image("mode_icon_fan_s.png");
        internal static Bitmap mode_icon_heat_n => Image("mode_icon_heat_n.png");
        internal static Bitmap mode_icon_heat_s => Image("mode_icon_heat_s.png");
        /// <summary>
        /// The mz_ images carry ranges in their file names, and mz_8_18HP_c is a further separate
        /// resource; nothing here maps a value onto one of these ranges.
        /// </summary>
        internal static Bitmap mz_20_26HP => Image("mz_20_26HP.png");
        internal static Bitmap mz_28_36HP => Image("mz_28_36HP.png");
        internal static Bitmap mz_38_42HP => Image("mz_38_42HP.png");
        internal static Bitmap mz_8_18HP => Image("mz_8_18HP.png");
        internal static Bitmap mz_8_18HP_c => Image("mz_8_18HP_c.png");
        internal static Bitmap new_close_icon_2 => Image("new_close_icon_2.png");
        internal static Bitmap new_open_icon => Image("new_open_icon.png");
        internal static Bitmap play_icon => Image("play_icon.png");
        internal static Bitmap popup_icon_error => Image("popup_icon_error.png");
        internal static Bitmap popup_icon_info => Image("popup_icon_info.png");
        internal static Bitmap popup_icon_warn => Image("popup_icon_warn.png");
        internal static Bitmap shrink_left => Image("shrink_left.png");
        internal static Bitmap shrink_right => Image("shrink_right.png");
        internal static Bitmap suspend_icon => Image("suspend_icon.png");
        internal static Bitmap syspic => Image("syspic.png");
        /// <summary>
        /// The wind_speed icons run 1 to 7 plus auto and off, while the Up_down and about icons
        /// stop at 5, so a caller picking one by level has to respect each series' own range.
        /// </summary>
        internal static Bitmap wind_speed_icon_1 => Image("wind_speed_icon_1.png");
        internal static Bitmap wind_speed_icon_2 => Image("wind_speed_icon_2.png");
        internal static Bitmap wind_speed_icon_3 => Image("wind_speed_icon_3.png");
        internal static Bitmap wind_speed_icon_4 => Image("wind_speed_icon_4.png");
        internal static Bitmap wind_speed_icon_5 => Image("wind_speed_icon_5.png");
        internal static Bitmap wind_speed_icon_6 => Image("wind_speed_icon_6.png");
        internal static Bitmap wind_speed_icon_7 => Image("wind_speed_icon_7.png");
        internal static Bitmap wind_speed_icon_auto => Image("wind_speed_icon_auto.png");
        /// <summary>
        /// A missing or misnamed resource is only detected when its property is first read, not at
        /// startup, because every property loads lazily.
        /// </summary>
        internal static Bitmap wind_speed_icon_off => Image("wind_speed_icon_off.png");
    }
}
