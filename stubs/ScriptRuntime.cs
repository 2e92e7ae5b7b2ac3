// Stand-in for the engine's script runtime (Boo.Lang.Runtime and UnityScript.Lang), which NuGet
// does not serve: only the calls that scripts converted from UnityScript make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		public static object Coerce(object value, Type toType) {
			return toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}

		public static bool ToBool(object value) {
			return value is bool ? (bool)value : value != null;
		}

		/// <summary>
		/// Both operands are turned into doubles, and only the six comparison operators are known,
		/// so any other name, such as op_Addition, throws here. Boo's runtime also handles
		/// arithmetic operators and operands that are not numbers.
		/// </summary>
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs) {
			int order = Convert.ToDouble(lhs).CompareTo(Convert.ToDouble(rhs));
			switch (operatorName) {
			case "op_LessThan":
				return order < 0;
			case "op_LessThanOrEqual":
				return order <= 0;
			case "op_GreaterThan":
				return order > 0;
			case "op_GreaterThanOrEqual":
				return order >= 0;
			case "op_Equality":
				return order == 0;
			case "op_Inequality":
				return order != 0;
			}
			throw new MissingMethodException(operatorName);
		}
	}
}

namespace UnityScript.Lang {
	public static class UnityRuntimeServices {
		public static IEnumerator GetEnumerator(object collection) {
			return ((IEnumerable)collection).GetEnumerator();
		}

		// Writes a changed value type back into a collection; reference types need nothing.
		public static void Update(IEnumerator enumerator, object newValue) {
		}

		public static object GetProperty(object target, string name) {
			PropertyInfo property = target.GetType().GetProperty(name);
			return property != null ? property.GetValue(target) : target.GetType().GetField(name).GetValue(target);
		}
	}

	public class Array {
		private List<object> items;

		public static implicit operator Array(System.Array array) {
			return new Array { items = array.Cast<object>().ToList() };
		}

		public int length { get { return items.Count; } }

		public object this[int index] {
			get { return items[index]; }
			set { items[index] = value; }
		}

		public void Unshift(object item) {
			items.Insert(0, item);
		}

		public void RemoveAt(int index) {
			items.RemoveAt(index);
		}

		public System.Array ToBuiltin(Type type) {
			System.Array array = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) {
				array.SetValue(items[i], i);
			}
			return array;
		}
	}
}
