// Stand-in for the FDT frame: the WPF core types (PresentationCore) that view models name where the frame runs their
// logic without a window. Mono has no WPF: where PresentationCore does not load, the frame serves, from an assembly it
// makes at run time, the visibility enum that view models keep for their views (System.Windows.Visibility) and the
// command manager that they ask to requery their commands' states (CommandManager.InvalidateRequerySuggested: the
// frame shows no command, so there is nothing to requery).
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace FdtFrame
{
    internal static class FrameWpfCore
    {
        internal static readonly Lazy<Assembly> Assembly = new Lazy<Assembly>(() =>
        {
            var assembly = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("PresentationCore"), AssemblyBuilderAccess.Run);
            var module = assembly.DefineDynamicModule("PresentationCore");
            var visibility = module.DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(int));
            visibility.DefineLiteral("Visible", 0);
            visibility.DefineLiteral("Hidden", 1);
            visibility.DefineLiteral("Collapsed", 2);
            visibility.CreateType();
            var manager = module.DefineType("System.Windows.Input.CommandManager", TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
            manager.DefineMethod("InvalidateRequerySuggested", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes).GetILGenerator().Emit(OpCodes.Ret);
            manager.CreateType();
            return assembly;
        });
    }
}
