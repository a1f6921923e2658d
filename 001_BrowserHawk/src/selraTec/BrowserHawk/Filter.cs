using System;
using System.Management;
using System.Reflection;
using System.Configuration.Assemblies;
using System.Text;

namespace selraTec.BrowserHawk {
internal sealed class Filter {
	private int pb;
	private string pc, b, c, d, e;
	private Object[] pd;

	public int Priority {
		get { return pb; }
	}

	internal void SetPriority(int val) {
		pb = val;
	}

	public string Property {
		get { return pc; }
	}

	internal void SetProperty(string val) {
		pc = val;
	}

	public string Condition {
		get { return b; }
	}

	internal void SetCondition(string val) {
		b = val;
	}


	public string ValueToSet {
		get { return c; }
	}

	internal void SetValueToSet(string val) {
		c = val;
	}

	public string Type {
		get { return d; }
	}

	internal void SetType(string val) {
		d = val;
	}

	public string DataField {
		get { return e; }
	}

	internal void SetDataField(string val) {
		e= val;
	}	

	public Object[] TypedValueToSet {
		get { return pd; }
	}

	internal void SetTypedValueToSet(Object[] val) {
		pd = val;
	}

	public string DescribeMethods() {
		StringBuilder jd = new StringBuilder();
		MethodInfo[] info = GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly); 
		for(int i = 0; i < info.Length; i++) {
			if(info[i].Name.StartsWith("get")) { 
				jd.Append(info[i].Name + "\n"); 
				try {
					jd.Append(info[i].Invoke(this, null) + "\n");
				}
				catch (Exception ex) {
					DiagnosticLog.LogError(ex.Message);
				}
			}
		}
		if (pd != null && pd.Length != 0) {
			jd.Append("\n" + pd[0].GetType());
		}
		return jd.ToString();
	}
}
}
