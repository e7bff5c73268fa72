/*
 * Declares contracts for building parameter and datatype information, and for an adaptor that
 * reads, writes, stores and restores device parameter data.
 */
using System;
using System.Collections.Generic;
using Fdt.Datatypes;

using Welbetor.IA.FlowNavigator.FF.Datatypes;
using System.Collections;

namespace Welbetor.IA.FlowNavigator.FF.Interfaces
{
    public interface IParameterInfoBuilder
    {
		IDictionary<string, FFParameterInfo> GetParameterInfo();
        IDatatypeInfoBuilder GetDatatypeInfoBuilder();

	}

	public enum Location
	{
		/// <summary>
		/// Zero value, so an unset Location field or default(Location) means Default.
		/// </summary>
		Default = 0,
		Japan,
		Others
	}

    public interface IDatatypeInfoBuilder
    {
        DatatypeInfo GetDatatypeInfo(string parameter);
        /// <summary>
        /// Overload that takes a Location, for when the datatype of a parameter depends on region.
        /// </summary>
        DatatypeInfo GetDatatypeInfo(string parameter, Location location);        
    }

	public interface IAdvanceFunctionAdaptor
	{
		UserInfo UserInfo { get; }

		string DeviceTag { get; }
	
		IEnumerable<ParameterInfo> RestorDataSet();

		bool StoreDataSet(IEnumerable<ParameterInfo> dataSet);

		ReadResponse ReadDeviceData(ParameterInfo parameter);
		
		/// <summary>
		/// dataLength is an Int16, so it cannot express a length above 32767.
		/// </summary>
		WriteResponse WriteDeviceData(ParameterInfo parameter, byte[] data, Int16 dataLength);
		
		void Close();
	} 
}
