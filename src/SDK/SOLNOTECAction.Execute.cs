using System;
using System.Linq;

namespace SOLNOTEC.SDK
{
    public partial class SOLNOTECAction
    {
        /// <summary>
        /// Declares the action's parameters as the method's that carries the command out: one parameter of the same
        /// name and type for each of the method's (CPLLCSDKCapabilities.CameraFramingAndImage.cs).
        /// </summary>
        public static void Execute(SOLNOTECAction action, Delegate method)
        {
            var addParameter = typeof(SOLNOTECAction).GetMethod(nameof(AddParameter));
            foreach (var parameter in method.Method.GetParameters())
            {
                var add = addParameter.MakeGenericMethod(parameter.ParameterType);
                var arguments = add.GetParameters().Select(p => p.HasDefaultValue ? p.DefaultValue : Type.Missing).ToArray();
                arguments[0] = parameter.Name;
                add.Invoke(action, arguments);
            }
        }
    }
}
