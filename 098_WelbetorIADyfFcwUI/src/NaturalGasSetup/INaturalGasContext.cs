/*
 * Defines the asynchronous begin/end contract for a natural gas setup step. Each BeginInitialize
 * or BeginSave call returns an IAsyncResult, which is then passed to the matching End method;
 * EndSave returns the save Result.
 */
using System;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.UI.Common;

namespace Welbetor.IA.Dyf.Fcw.UI.NaturalGasSetup
{
    internal interface INaturalGasContext
    {
        bool IsValid { get; }

        IAsyncResult BeginInitialize(IFcwContext fcwContext, AsyncCallback callback, object asyncState);

        void EndInitialize(IAsyncResult asyncResult);

        IAsyncResult BeginSave(AsyncCallback callback, object asyncState);

        Result EndSave(IAsyncResult asyncResult);
    }
}
