/*
 * Describes one DTM function by id, name and description and turns that description into the
 * objects the framework consumes: a UiFunction, a CommandFunction or a StaticFunctionDescription.
 * Each factory copies Id, Name and Description into the new object, plus an application id and
 * argument lists where given. The private helpers copy argument and protocol sequences into new
 * FdtList instances. The struct's values are set only by its constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.CommonComponent.Contract.Topology;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.Functions;
using Fdt.Frame;

namespace Fdt.Dtm.Infrastructure
{
    public struct DtmFunction
    {
        /// <summary>
        /// Chaining to this() zero-initializes all fields first, so the auto-properties can be
        /// assigned inside the struct constructor.
        /// </summary>
        public DtmFunction(int id, string name, string description)
            : this()
        {
            Id = id;
            Name = name;
            Description = description;
        }

        #region (+) Properties

        public int Id { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        #endregion

        #region (+) Methods

        /// <summary>
        /// The fourth constructor argument is the negation of visible, so the default visible =
        /// true passes false; Description goes into Descriptor.
        /// </summary>
        public UiFunction CreateNewUiFunction(bool enabled = true, bool visible = true)
        {
            var result = new UiFunction(Id, Name, enabled, !visible) { Descriptor = Description };

            return result;
        }

        public UiFunction CreateNewUiFunction(ApplicationId applicationId, bool enabled = true, bool visible = true)
        {
            var result = new UiFunction(Id, Name, enabled, !visible)
            {
                ApplicationId = applicationId,
                Descriptor = Description
            };
            return result;
        }

        /// <summary>
        /// Every parameter is optional. A null input or result sequence leaves the matching
        /// argument list null rather than empty, and a null applicationId is stored as is.
        /// </summary>
        public CommandFunction CreateNewCommandFunction(IEnumerable<ExecutableFunctionArgumentDescription> inputParameters = null, IEnumerable<ExecutableFunctionArgumentDescription> resultParameters = null, ApplicationId? applicationId = null, bool enabled = true, bool visible = true)
        {
            var result = new CommandFunction(Id, Name, enabled, !visible)
            {
                ApplicationId = applicationId,
                Descriptor = Description,

                InputArguments = ToFunctionArgumentDescriptionList(inputParameters),
                OutputArguments = ToFunctionArgumentDescriptionList(resultParameters)
            };
            return result;
        }

        /// <summary>
        /// Unlike CreateNewCommandFunction, all three sequences are required and checked before
        /// anything is built; Name becomes Label and Id becomes FunctionId.
        /// </summary>
        public StaticFunctionDescription CreateNewStaticFunction(IEnumerable<StaticFunctionArgumentDescription> inputParameters, IEnumerable<StaticFunctionArgumentDescription> resultParameters, IEnumerable<BusCategory> protocols, ApplicationId? applicationId = null)
        {
            if (inputParameters == null)
            {
                throw new ArgumentNullException("inputParameters");
            }
            if (resultParameters == null)
            {
                throw new ArgumentNullException("resultParameters");
            }
            if (protocols == null)
            {
                throw new ArgumentNullException("protocols");
            }
            var result = new StaticFunctionDescription
            {
                ApplicationId = applicationId,
                Descriptor = Description,
                FunctionId = Id,
                Label = Name,
                ProtocolIds = ToBusCategoryList(protocols),

                InputParameters = ToFunctionArgumentDescriptionList(inputParameters),
                ReturnParameters = ToFunctionArgumentDescriptionList(resultParameters)
            };
            return result;
        }

        /// <summary>
        /// Copies the elements into a new list, converting each to FunctionArgumentDescription at
        /// runtime; an element that does not convert throws InvalidCastException while AddRange
        /// enumerates.
        /// </summary>
        private static FdtList<FunctionArgumentDescription> ToFunctionArgumentDescriptionList(IEnumerable<ExecutableFunctionArgumentDescription> source)
        {
            if (source == null) return null;

            var result = new FdtList<FunctionArgumentDescription>();
            result.AddRange(source.Cast<FunctionArgumentDescription>());

            return result;
        }

        /// <summary>
        /// Same copy for static argument descriptions; it is a separate overload because the source
        /// element type differs.
        /// </summary>
        private static FdtList<FunctionArgumentDescription> ToFunctionArgumentDescriptionList(IEnumerable<StaticFunctionArgumentDescription> source)
        {
            if (source == null) return null;

            var result = new FdtList<FunctionArgumentDescription>();
            result.AddRange(source.Cast<FunctionArgumentDescription>());

            return result;
        }

        /// <summary>
        /// Copies the protocols into a new FdtList, so the description holds its own list rather
        /// than the caller's sequence.
        /// </summary>
        private static FdtList<BusCategory> ToBusCategoryList(IEnumerable<BusCategory> source)
        {
            if (source == null) return null;

            var result = new FdtList<BusCategory>();
            result.AddRange(source);

            return result;
        }
        #endregion
    }
}
