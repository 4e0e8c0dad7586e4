/*
 * Builds a readable signature, "ReturnType Name (ParamType name, ...)", for each public method of
 * a type, including inherited ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

internal class LangUtilities
{
    public static List<string> GetMethods(Type type)
    {
        List<string> returnValue = new List<string>();
        MethodInfo[] methods = type.GetMethods();
        foreach (MethodInfo method in methods)
        {
            // Parameters are joined with commas; a method without parameters gets empty
            // parentheses.
            string args = string.Join(", ",
                                      (from x in method.GetParameters() select x.ParameterType + " " + x.Name).
                               ToArray());
            returnValue.Add(
                string.Format("{0} {1} ({2})",
                              method.ReturnType,
                              method.Name,
                              args)
                );
        }
        return returnValue;
    }
}
