// The scripts and the engine stand-in keep their state in static fields. Each test starts from
// the values they had before any test ran, and the tests run one at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class StaticState
{
	static readonly Dictionary<FieldInfo, object> initial = typeof(ShootingHud).Assembly.GetTypes().Concat(typeof(UnityEngine.Object).Assembly.GetTypes())
		.SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(field => !field.IsLiteral && !field.IsInitOnly && !field.DeclaringType.ContainsGenericParameters)
		.ToDictionary(field => field, field => field.GetValue(null));

	protected StaticState() => Restore();

	protected static void Restore()
	{
		foreach (KeyValuePair<FieldInfo, object> pair in initial)
			pair.Key.SetValue(null, pair.Value is ICollection && !(pair.Value is Array) ? Activator.CreateInstance(pair.Value.GetType()) : pair.Value);
	}
}
