using System;
using System.Collections.Generic;
using System.Reflection;

public static class ReflectionUtil
{
	/// <summary>
	/// Names of the public constants of a type, in declaration order.
	/// </summary>
	public static string[] GetConstantNames(Type type)
	{
		List<string> names = new List<string>();
		foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy))
		{
			if (field.IsLiteral && !field.IsInitOnly)
			{
				names.Add(field.Name);
			}
		}
		return names.ToArray();
	}
}
