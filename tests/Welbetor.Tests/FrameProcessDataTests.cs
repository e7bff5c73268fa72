/*
 * Tests the process data that a DTM instance serves for the QualeNor 375D device type: the frame
 * job's signal listing and lock, how the configuration manager reads a signal file, and the
 * process data object's events and permission checks. The direct tests start a frame with a user
 * and a dataset state. They fetch the signals through the Begin/End pair before acting on them and
 * release the host at the end.
 */
using System;
using System.IO;
using System.Linq;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The process data (IO signals) that the frame asks a DTM instance for: part 133's device model serves YProcessData,
    /// which reads the signals of the device type's ProcessData.cfg (the folder of the device id that SupportedDevices*.xml
    /// gives for the type) through IOSignalInfoConfigurationManager, builds them (HART builder where the setting has a
    /// HART part) and keeps a signal's lock and frame tag in the instance's dataset.
    /// </summary>
    public class FrameProcessDataTests
    {
        [Fact]
        public void ProcessDataListsTheSignalsOfTheDeviceTypeAndLocksOneUnderTheFrameTag()
        {
            // The job lists the signals, locks the one named by the third argument under the tag
            // in the fourth, lists them again and names the dataset entries.
            string text = FdtFrame.Program.Run("processdata", "QualeNor 375D", "PV.ANALOG_VALUE", "FIC-101");

            // Between the two listings only the locked signal's line changes, to "locked by
            // FIC-101"; the last line shows that the process data is kept as a dataset entry.
            Assert.Equal("PV.ANALOG_VALUE: PV.ANALOG_VALUE \"Pressure\", REAL Input, unit PV.UNIT, HART PV code 0, unlocked\n"
                + "PV.UNIT: PV.UNIT \"Pressure unit\", BYTE Input, unit -, HART -, unlocked\n"
                + "SV.ANALOG_VALUE: SV.ANALOG_VALUE \"Temperature\", REAL Input, unit -, HART SV code 1, unlocked\n"
                + "locked PV.ANALOG_VALUE:\n"
                + "PV.ANALOG_VALUE: PV.ANALOG_VALUE \"Pressure\", REAL Input, unit PV.UNIT, HART PV code 0, locked by FIC-101\n"
                + "PV.UNIT: PV.UNIT \"Pressure unit\", BYTE Input, unit -, HART -, unlocked\n"
                + "SV.ANALOG_VALUE: SV.ANALOG_VALUE \"Temperature\", REAL Input, unit -, HART SV code 1, unlocked\n"
                + "dataset: Welbetor_Devce_Dataset, WelbetorProcessData\n", text);
        }

        [Fact]
        public void TheConfigurationGivesOnlySupportedSignalsFallsBackToThePrimaryVariableWithoutAFileAndRefusesABrokenOne()
        {
            // A fresh name keeps runs from sharing a file, and the finally block deletes it so the
            // missing-file case below can rely on its absence.
            string file = Path.Combine(Path.GetTempPath(), "ProcessData_" + Guid.NewGuid().ToString("N") + ".cfg");
            try
            {
                // Only SV carries IsSupported="true"; TV has no such attribute and is expected to
                // be dropped.
                File.WriteAllText(file, "<IOSignalInfoConfiguration><IOSignalInfoSettings>"
                    + "<IOSignalInfoSetting IsSupported=\"true\"><Id>SV</Id></IOSignalInfoSetting>"
                    + "<IOSignalInfoSetting><Id>TV</Id></IOSignalInfoSetting>"
                    + "</IOSignalInfoSettings></IOSignalInfoConfiguration>");
                Assert.Equal(new[] { "SV" }, new IOSignalInfoConfigurationManager(file).GetIOSignalInfoConfiguration().IOSignalInfoSettings.Select(s => s.Id));

                // The root element is never closed; the constructor already reads the file, so it
                // throws before any configuration is asked for.
                File.WriteAllText(file, "<IOSignalInfoConfiguration>");
                Assert.Throws<FdtOperationFailedException>(() => new IOSignalInfoConfigurationManager(file));
            }
            finally
            {
                File.Delete(file);
            }

            // With the file gone, the manager yields one primary variable setting instead of
            // failing.
            var fallback = Assert.Single(new IOSignalInfoConfigurationManager(file).GetIOSignalInfoConfiguration().IOSignalInfoSettings);
            Assert.Equal(("PV.ANALOG_VALUE", "PV", 246), (fallback.Id, fallback.IOSignalProtocolSpecificInfo.DeviceVariableAssignment, fallback.IOSignalProtocolSpecificInfo.DeviceVariableCode));
        }

        [Fact]
        public void LockingASignalTellsEveryListener()
        {
            var frame = new FdtFrame.Frame("QualeNor 375D");
            frame.Start(DatasetState.DatasetCreate, new UserInfo("engineer", UserInfo.UserLevel.Engineer, "project"));
            var processData = frame.Host.DeviceModel.ProcessData;
            var protocolId = frame.DeviceType.BusCategories.First().ProtocolId;
            // The signals are fetched before the handlers subscribe, so only the lock below counts
            // toward the two signals.
            processData.EndGetProcessData(processData.BeginGetProcessData(protocolId, null, null));
            // Each handler signals once; the wait returns true only when both have heard the
            // change, and false after five seconds.
            var heard = new System.Threading.CountdownEvent(2);
            processData.ProcessDataChanged += (tag, protocol, signals) => heard.Signal();
            processData.ProcessDataChanged += (tag, protocol, signals) => heard.Signal();

            processData.SetIOSignalInfo(protocolId, "PV.ANALOG_VALUE", "FIC-101", true);
            Assert.True(heard.Wait(5000));
            frame.Host.Release(false);
        }

        [Fact]
        public void AnOfflineUserGetsTheSignalsUnsavedAndMayNotLockOne()
        {
            var frame = new FdtFrame.Frame("QualeNor 375D");
            frame.Start(DatasetState.DatasetCreate, new UserInfo("observer", UserInfo.UserLevel.OffLine, "project"));
            var processData = frame.Host.DeviceModel.ProcessData;
            var protocolId = frame.DeviceType.BusCategories.First().ProtocolId;

            // An offline user still gets all three signals, but the list is not put into the
            // dataset, as the missing WelbetorProcessData key shows.
            Assert.Equal(3, processData.EndGetProcessData(processData.BeginGetProcessData(protocolId, null, null)).ProcessDataItems.Count);
            Assert.DoesNotContain("WelbetorProcessData", ((Fdt.Dtm.CommonComponent.Infrastructure.DtmDataset)frame.Dataset).Keys);
            // Locking is refused for offline rights, and a protocol id the device type does not
            // list is refused as an invalid value.
            Assert.Throws<FdtInvalidUserPermissionsException>(() => processData.SetIOSignalInfo(protocolId, "PV.ANALOG_VALUE", "FIC-101", true));
            Assert.Throws<FdtInvalidValueException>(() => processData.EndGetProcessData(processData.BeginGetProcessData(Guid.NewGuid(), null, null)));
            frame.Host.Release(false);
        }
    }
}
