using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.FlowNavigator.Fcw.FF;
using Welbetor.IA.Dtm.FlowNavigator.Fcw.FF.Handlers;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// FlowNavigator FF's get-units request (part 121's GetUnitsHandler) wired as the FcwFF job wires it: 121's
    /// FunctionAdaptor over part 037's AdvanceFunctionAdaptor, whose user and data set come from the host
    /// (CommInterface, process-wide). With no stored values, the empty CONFIG_WHO entry becomes DDC__FDTUserName with
    /// the user's name and the empty DDC__FDTUserLevel entry gets the user's level, each in its own position.
    /// </summary>
    [Collection("Field device connection")]
    public class FlowNavigatorFcwFFUnitsTests
    {
        [Fact]
        public void GetUnitsFillsTheUserNameAndTheUserLevelEachInItsOwnSlot()
        {
            CommInterface.SetUserInfo(new ManagedUserInfo { Name = "engineer", Level = "planningEngineer", ProjectName = "frame" });
            CommInterface.StoreDataSet(new ManagedDataSet[0]);
            var adaptor = new Welbetor.IA.Dtm.FlowNavigator.FF.Functions.AdvanceFunctionAdaptor();
            var functionAdaptor = new FunctionAdaptor();
            functionAdaptor.Initialize(adaptor);
            var handler = new GetUnitsHandler(functionAdaptor, adaptor);

            var response = (GetUnitsResponseMessage)handler.ProcessDtmMessage(new GetUnitsRequestMessage(new List<Parameter>
            {
                new Parameter("FLOW_TRANSDUCER_BLOCK.0.CONFIG_WHO", null),
                new Parameter("DDC__FDTUserLevel", null),
            }));

            var parameters = response.Parameters.ToList();
            Assert.Equal(2, parameters.Count);
            Assert.Equal("DDC__FDTUserName", parameters[0].VarName);
            Assert.Equal("engineer", Assert.IsType<StringValue>(parameters[0].Value).Value);
            Assert.Equal("DDC__FDTUserLevel", parameters[1].VarName);
            Assert.Equal((int)Fdt.UserInfo.UserLevel.Engineer, Assert.IsType<IntValue>(parameters[1].Value).Value);
        }

        [Fact]
        public void ASaveWithAParameterTheBlockLacksIsNotAnswered()
        {
            CommInterface.StoreDataSet(new ManagedDataSet[0]);
            var functionAdaptor = new FunctionAdaptor();
            functionAdaptor.Initialize(new Welbetor.IA.Dtm.FlowNavigator.FF.Functions.AdvanceFunctionAdaptor());

            Assert.Null(new SaveDataHandler(functionAdaptor).ProcessDtmMessage(new SaveDataToDatasetRequestMessage(new List<Parameter>
            {
                new Parameter("FLOW_TRANSDUCER_BLOCK.0.REF_STATIC_PRESSURE", new FloatValue(101.325f)),
                new Parameter("FLOW_TRANSDUCER_BLOCK.0.NO_SUCH_PARAMETER", new FloatValue(1f)),
            })));
        }
    }
}
