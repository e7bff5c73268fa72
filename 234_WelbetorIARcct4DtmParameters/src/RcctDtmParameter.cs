namespace Welbetor.IA.Rcct4.Dtm.Parameters
{
    /// <summary>
    /// Ids (RcctParameter.RcctParameterId) of the device parameters that the verification report
    /// reads by name; each name is the device parameter it stands for. The ids are those the FF
    /// report reads for the same item, so ICA2136_ExtendedModelCode_1 to SK20 and the error code
    /// groups are contiguous and the per-result parameters (last_op_time, last_sens_temp,
    /// last_liquid_density, last_liquid_pressure, StiffnessDeviation1/2) take the result index
    /// (0 to 19) as offset. The stiffness reference items, which the FF report does not read,
    /// follow from 7005000.
    /// </summary>
    public enum RcctDtmParameter
    {
        ICA2136_ExtendedModelCode_1 = 7002001,
        ICA2136_ExtendedModelCode_2 = 7002002,
        ICA2136_ExtendedModelCode_3 = 7002003,
        TUHC_ADMIN_tag = 7002004,
        TUHC_ADMIN_device_serial_number = 7002005,
        TUHC_ADMIN_main_software_revision = 7002006,
        SK20 = 7002007,
        KD = 7002013,
        FL20 = 7002014,
        TUHC_ADMIN_sensor_serial_number = 7002017,
        TUHC_RESULT_date_today = 7002033,
        TuHC_trans_op_time = 7002037,
        TUHC_ADMIN_CURRENT_count = 7002070,
        TuHC_Setting_customer_limit = 7002214,
        ICA2136_SystemErrorcode_0 = 7002215,
        ICA2136_SystemErrorcode_2 = 7002217,
        ICA2136_SystemErrorcode_3 = 7002218,
        ICA2136_Processerrorcode_2 = 7002222,
        ICA2136_Processerrorcode_3 = 7002223,
        ICA2136_Processerrorcode_4 = 7002224,
        ICA2136_Configerrorcode_0 = 7002226,
        ICA2136_Configerrorcode_1 = 7002227,
        ICA2136_Configerrorcode_2 = 7002228,
        ICA2136_Configerrorcode_3 = 7002229,
        ICA2136_Configerrorcode_4 = 7002230,
        ICA2136_Configerrorcode_5 = 7002231,
        ICA2136_Configerrorcode_6 = 7002232,
        TUHC_REF_last_op_time = 7002234,
        TUHC_ADMIN_sensor_software_revision = 7002235,
        SGLD_UNIT_measured_liquid_sensor_temp_unit = 7002236,
        SGLD_UNIT_measured_liquid_density_unit = 7002237,
        SGLD_UNIT_measured_liquid_pressure_unit = 7002238,
        TUHC_ADMIN_indicator_software_revision = 7002249,
        TUHC_REF_last_sensor_temp = 7002250,
        TUHC_RESULT_custom_dev_limit = 7002251,
        TUHC_RESULT_cal_set_dev_limit = 7002252,
        TUHC_RESULT_status = 7002262,
        StiffnessDeviation1 = 7002300,
        StiffnessDeviation2 = 7002320,
        TUHC_RESULT_last_sens_temp = 7002360,
        TUHC_RESULT_last_liquid_density = 7002400,
        TUHC_RESULT_last_liquid_pressure = 7002420,
        TUHC_RESULT_last_op_time = 7003300,

        TuHC_Setting_set_limit = 7005000,
        TUHC_RESULT_op_time = 7005001,
        TUHC_SETTING_result_cal_set = 7005002,
        TUHC_SETTING_result = 7005003,
        TUHC_RESULT_last_plus_sxd_ref1 = 7005004,
        TUHC_RESULT_last_plus_sxg_ref1 = 7005005,
        TUHC_RESULT_last_plus_sxd_ref2 = 7005006,
        TUHC_RESULT_last_plus_sxg_ref2 = 7005007,
        TUHC_RESULT_last_fix_sxd_dev = 7005008,
        TUHC_RESULT_last_fix_sxg_dev = 7005009,
        TUHC_RESULT_fix1_sxd_ref1 = 7005010,
        TUHC_RESULT_fix1_sxd_ref2 = 7005011,
        TUHC_RESULT_fix2_sxd_ref1 = 7005012,
        TUHC_RESULT_fix2_sxd_ref2 = 7005013,
        TUHC_RESULT_fix1_sxg_ref1 = 7005014,
        TUHC_RESULT_fix1_sxg_ref2 = 7005015,
        TUHC_RESULT_fix2_sxg_ref1 = 7005016,
        TUHC_RESULT_fix2_sxg_ref2 = 7005017
    }
}
