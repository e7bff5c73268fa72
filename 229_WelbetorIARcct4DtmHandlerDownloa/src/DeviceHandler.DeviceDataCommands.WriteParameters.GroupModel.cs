/*
 * Decides how each configuration parameter is downloaded: whether a channel selector, a
 * concentration set, both or neither must be switched around the write. FindGroupModel looks up
 * the parameter's DD variable name in a fixed table of unit and unit-and-set entries, and builds a
 * plain or set model from the parameter's own download mode and set info otherwise.
 * CreateWriteRequestInfoGroup then turns whichever model was chosen into the matching write group
 * object, copying its access attributes, channel and set info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Datatypes;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters
{
    /// <summary>
    /// 参数下载属性基类
    /// </summary>
    public class GroupModel
    {
        /// <summary>
        /// Passed unchanged into every write group that CreateWriteRequestInfoGroup builds; the
        /// fixed table entries never assign it.
        /// </summary>
        public AccessAtrributes AccessAttributes { get; set; }
    }
    /// <summary>
    /// Set模式组
    /// </summary>
    public class SetGroupModel : GroupModel
    {
        /// <summary>
        /// Identifies the set to select before writing; CreateGroupModel fills it from the
        /// parameter's own set info.
        /// </summary>
        public SetInfo SetInfo { get; set; }
    }
    /// <summary>
    /// Unit模式组
    /// </summary>
    public class UnitGroupModel : GroupModel
    {
        /// <summary>
        /// Channel number carried into a UnitGroup by CreateWriteRequestInfoGroup.
        /// </summary>
        public int ChannelID { get; set; }
    }

    /// <summary>
    /// Unit&Set模式组
    /// </summary>
    public class UnitSetGroupModel : GroupModel
    {
        public int ChannelID { get; set; }

        /// <summary>
        /// Paired with ChannelID, so UnitSetGroup switches both the channel and the concentration
        /// set before writing.
        /// </summary>
        public SetInfo SetInfo { get; set; }
    }

    /// <summary>
    /// 所有Forg g102中的二级下载模式
    /// </summary>
    public class FFParameterGroupModelCreater
    {
        /// <summary>
        /// Keyed by DD variable name with the default comparer, so lookups are case-sensitive;
        /// filled once in the constructor and not changed afterwards by the shown code.
        /// </summary>
        public Dictionary<String, GroupModel> FFParameters { get; private set; }
        public FFParameterGroupModelCreater()
        {
            // Dictionary.Add throws on a repeated key, so each name can appear in the table only
            // once.
            FFParameters = new Dictionary<string, GroupModel>();
            //Unit
            FFParameters.Add("MASS_FLOW_unit", new UnitGroupModel() { ChannelID = 1 });
            FFParameters.Add("DENSITY_unit", new UnitGroupModel() { ChannelID = 2 });
            FFParameters.Add("TEMPERATURE_unit", new UnitGroupModel() { ChannelID = 3 });
            FFParameters.Add("VOLUME_FLOW_unit", new UnitGroupModel() { ChannelID = 4 });
            FFParameters.Add("PRESSURE_unit", new UnitGroupModel() { ChannelID = 7 });
            FFParameters.Add("REL_DENS_CALC_disp_ind_equ_sel", new UnitGroupModel() { ChannelID = 9 });
            FFParameters.Add("CORR_VOLUME_FLOW_unit", new UnitGroupModel() { ChannelID = 10 });
            FFParameters.Add("VISCOSITY_unit", new UnitGroupModel() { ChannelID = 15 });
            FFParameters.Add("TOTALIZER_1_unit", new UnitGroupModel() { ChannelID = 19 });
            FFParameters.Add("TOTALIZER_2_unit", new UnitGroupModel() { ChannelID = 20 });
            FFParameters.Add("TOTALIZER_3_unit", new UnitGroupModel() { ChannelID = 21 });
            FFParameters.Add("NET_MASS_F_1_unit", new UnitGroupModel() { ChannelID = 6 });
            FFParameters.Add("NET_MASS_F_2_unit", new UnitGroupModel() { ChannelID = 11 });
            FFParameters.Add("NET_VOL_F_1_unit", new UnitGroupModel() { ChannelID = 12 });
            FFParameters.Add("NET_VOL_F_2_unit", new UnitGroupModel() { ChannelID = 13 });
            FFParameters.Add("NET_CORR_VOL_F_unit", new UnitGroupModel() { ChannelID = 14 });

            //Unit&Set
            FFParameters.Add("CONC_OUT_unit_set1", new UnitSetGroupModel()
            {
                ChannelID = 5,
                SetInfo = new SetInfo(SetAttributes.Index, 0)
            });
            FFParameters.Add("CONC_OUT_unit_set2", new UnitSetGroupModel()
            {
                ChannelID = 5,
                SetInfo = new SetInfo(SetAttributes.Index, 1)
            });
            FFParameters.Add("CONC_OUT_unit_set3", new UnitSetGroupModel()
            {
                ChannelID = 5,
                SetInfo = new SetInfo(SetAttributes.Index, 2)
            });
            FFParameters.Add("CONC_OUT_unit_set4", new UnitSetGroupModel()
            {
                ChannelID = 5,
                SetInfo = new SetInfo(SetAttributes.Index, 3)
            });
        }

        /// <summary>
        /// 根据参数characteristic查询对应的
        /// Download信息，若没有
        /// 返回一个新的Group Model
        /// </summary>
        public GroupModel FindGroupModel(RcctConfigParametersInfo parameter)
        {
            // For "DENSITY_unit" this returns the UnitGroupModel with channel 2; the same instance
            // comes back on every call, so any change made to it is seen by later lookups.
            if (FFParameters.ContainsKey(parameter.DDVariableName))
            {
                return FFParameters[parameter.DDVariableName];
            }

            // Parameters outside the table never get a unit model, only a plain or set model.
            return CreateGroupModel(parameter);
        }

        /// <summary>
        /// 根据不同类型的参数下载模式创建对应的参数下载对象
        /// </summary>
        /// <param name="groupModel"></param>
        /// <returns></returns>
        public WriteRequestInfoGroup CreateWriteRequestInfoGroup(GroupModel groupModel)
        {
            // UnitSetGroupModel and UnitGroupModel both derive directly from GroupModel, so
            // neither check shadows the other; the plain case has to come last because every model
            // passes an `is GroupModel` test.
            if (groupModel is UnitSetGroupModel)
            {
                UnitSetGroupModel uscm = groupModel as UnitSetGroupModel;

                return new UnitSetGroup()
                {
                    AccessAttributes = uscm.AccessAttributes,
                    SetInfo = uscm.SetInfo,
                    ChannelID = uscm.ChannelID
                };
            }
            if (groupModel is UnitGroupModel)
            {
                UnitGroupModel ucm = groupModel as UnitGroupModel;

                return new UnitGroup()
                {
                    AccessAttributes = ucm.AccessAttributes,
                    ChannelID = ucm.ChannelID
                };
            }
            if (groupModel is SetGroupModel)
            {
                SetGroupModel scm = groupModel as SetGroupModel;

                return new SetGroup()
                {
                    AccessAttributes = scm.AccessAttributes,
                    SetInfo = scm.SetInfo
                };
            }
            else
            {
                // Reached for a plain GroupModel or any other subclass not tested above; only the
                // access attributes are carried over.
                GroupModel gm = groupModel;

                return new WriteRequestInfoGroup()
                {
                    AccessAttributes = gm.AccessAttributes,
                };
            }
        }
        /// <summary>
        /// 根据参数Characteristic创建下载参数需要的Set和Unit信息
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private GroupModel CreateGroupModel(RcctConfigParametersInfo parameter)
        {
            // The download mode is read first because both return paths below store it.
            Welbetor.IA.Rcct.Common.DataTypes.AccessAtrributes accessModel =
                parameter.GetParaemterDonwloadMode();

            SetInfo setInfo = parameter.GetParameterSetInfo();

            // An Undefined set attribute means no set switching is needed, so a plain GroupModel
            // is returned; any other attribute yields a SetGroupModel carrying that set info.
            if (setInfo.SetAttr == SetAttributes.Undefined)
            {
                return new GroupModel() { AccessAttributes = accessModel };
            }
            else
            {
                return new SetGroupModel()
                {
                    AccessAttributes = accessModel,
                    SetInfo = setInfo
                };
            }
        }


    }

}
