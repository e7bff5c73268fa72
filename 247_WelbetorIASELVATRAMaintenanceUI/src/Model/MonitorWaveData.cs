/*
 * Reads the TP2 and P waveforms and the latch sampling frequency in a single request.
 * ParseResponseMessage stores all three from the response, then raises the update event.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class MonitorWaveData : MonitorBaseDataUpdater<ReadTP2AndPWaveDatasRequestMessage, ReadTP2AndPWaveDatasResponseMessage>
    {
        public float LatchSamplingFrequency { get; set; }
        /// <summary>
        /// Both wave lists are taken from the response as they are, and stay null until the first
        /// response arrives.
        /// </summary>
        public List<int> TP2Wave { get; set; }
        public List<UInt32> PWave { get; set; }
       
        protected override ReadTP2AndPWaveDatasRequestMessage CreateRequestMessage()
        {
            return new ReadTP2AndPWaveDatasRequestMessage();
        }

        protected override void ParseResponseMessage(ReadTP2AndPWaveDatasResponseMessage response)
        {
            LatchSamplingFrequency = response.LatchSamplingFrequency;
            TP2Wave = response.TP2Wave;
            PWave = response.PWave;
            RaiseDataUpdateEvent();
        }
    }
}
