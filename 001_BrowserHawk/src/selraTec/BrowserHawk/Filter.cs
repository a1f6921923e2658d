/*
 * Holds one filter rule's settings, readable through public properties but settable only through
 * internal methods within the assembly; DescribeMethods dumps the current values by reflection.
 */
using System;
using System.Management;
using System.Reflection;
using System.Configuration.Assemblies;
using System.Text;

namespace selraTec.BrowserHawk {
internal sealed class Filter {
	private int priority;
	private string property, condition, valueToSet, type, dataField;
	private Object[] typedValueToSet;

	public int Priority {
		get { return priority; }
	}

	internal void SetPriority(int val) {
		priority = val;
	}

	public string Property {
		get { return property; }
	}

	internal void SetProperty(string val) {
		property = val;
	}

	public string Condition {
		get { return condition; }
	}

	internal void SetCondition(string val) {
		condition = val;
	}


	public string ValueToSet {
		get { return valueToSet; }
	}

	internal void SetValueToSet(string val) {
		valueToSet = val;
	}

	public string Type {
		get { return type; }
	}

	internal void SetType(string val) {
		type = val;
	}

	public string DataField {
		get { return dataField; }
	}

	internal void SetDataField(string val) {
		dataField= val;
	}	

	public Object[] TypedValueToSet {
		get { return typedValueToSet; }
	}

	internal void SetTypedValueToSet(Object[] val) {
		typedValueToSet = val;
	}

	public string DescribeMethods() {
		StringBuilder builder = new StringBuilder();
		// DeclaredOnly excludes inherited methods such as GetType; property getters compile to
		// methods named get_Priority and so on, which the lowercase prefix below matches while the
		// Set methods do not.
		MethodInfo[] info = GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly); 
		for(int i = 0; i < info.Length; i++) {
			if(info[i].Name.StartsWith("get")) { 
				builder.Append(info[i].Name + "\n"); 
				try {
					// Getters take no arguments, so null is passed; a null value appends as a
					// blank line.
					builder.Append(info[i].Invoke(this, null) + "\n");
				}
				catch (Exception ex) {
					// A failing getter is logged and skipped, so the dump continues.
					DiagnosticLog.LogError(ex.Message);
				}
			}
		}
		// Only the first element's runtime type is appended.
		if (typedValueToSet != null && typedValueToSet.Length != 0) {
			builder.Append("\n" + typedValueToSet[0].GetType());
		}
		return builder.ToString();
	}
}
}
