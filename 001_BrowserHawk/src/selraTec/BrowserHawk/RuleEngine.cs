using System;
using System.Data;


namespace selraTec.BrowserHawk
{
	public class RuleEngine
	{
		private RuleSet ruleSet;
		private static RuleEngineCache engineCache;

		internal RuleEngine(RuleSet rules)
		{
			ruleSet = rules;
		}


		/// <summary>
		/// This method creates a RuleEngine from a filename
		/// </summary>
		/// <param name="filename"> name of file from which to load rule engine</param>
		/// <returns> new RuleEngine object generated from file</returns>
		public static RuleEngine GetFromFile(String filename)
		{
			return engineCache.GetTimedEngine(filename);
		}

		/// <summary>
		/// This method creates a RuleEngine from the contents of a filename
		/// </summary>
		/// <param name="contents"> string containing the rule engine </param>
		/// <returns> returns a new RuleEngine object generated from the string </returns>
		public static RuleEngine GetFromString(String contents)
		{
			return engineCache.GetEngine(contents);
		}

		/// <summary>
		/// Returns the options to use for a browser object that has been looked up using the rule 
		/// engine. This includes turning the rule engine execution on.
		/// </summary>
		/// <returns> returns the extended bits that represent enabled and disabled extended test values </returns>
		public ExtendedOptions GetExtendedOptions()
		{
			ExtendedOptions ho= (ExtendedOptions) ruleSet.Config.hv.Clone();

			ho.PropertiesString= ruleSet.PropertiesToTest;

			ho.RulesExecution= true;

			return ho;
		}

		/// <summary>
		/// Returns the options to use when loggin a rule engine 
		/// </summary>
		/// <returns> returns the options holding the properties to log </returns>
		public LogOptions GetLogOptions()
		{
			return new LogOptions() { PropertiesToLog = ruleSet.PropertiesToLog };
		}

		/// <summary>
		/// Returns the table of tests and their results in HTML format
		/// </summary>
		/// <param name="info">the info on the browser</param>
		/// <param name="einfo">the extended info on the browser</param>
		/// <returns>a string containing an HTML table</returns>
		
		public String GetHtmlResult(BrowserObj info, ExtendedBrowserObj einfo)
		{
			RuleEngineResult result = 
				GetResult(info, einfo); 
			String redirect = result.Redirect; 
			if (redirect == null)
			{
				return result.HtmlTable;
			}
			if (einfo.HighSecurity)
			{
				string interjectedJS= "  <script language=\"JavaScript\" type=\"text/javascript\">" +
					"\r\n<!--\r\nvar exdate=new Date();\r\nexdate.setDate(exdate.getDate()+365);\r\ndocument.cookie=\"bhawk_redir=1 ; expires=\"+exdate.toGMTString();" +
					"\r\n//-->\r\n" +
					"</script>\r\n" +
					"  <script language=\"JavaScript\" type=\"text/javascript\">\r\n" +
					"<!--\r\nwindow.location = \"" + 
					RuleSet.RemoveMarkers(redirect) +
					"\";\r\n//-->\r\n" +
					"</script>";
				return interjectedJS;
			}
			string interjectedMeta= "<meta http-equiv=\"refresh\" content=\"0; url=" + 
				RuleSet.RemoveMarkers(redirect) +
				"\">";
			return interjectedMeta;
		}


		/// <summary>
		/// Returns the results of using the Rule Engine
		/// </summary>
		/// <param name="info">the info on the browser</param>
		/// <param name="einfo">the extended info on the browser</param>
		/// <returns>the results of the rules</returns>
		public RuleEngineResult GetResult(BrowserObj info, ExtendedBrowserObj einfo)
		{
			RuleResult[] results= ruleSet.EvaluateRules(info, einfo);

			RuleEngineResult result = new RuleEngineResult();

			result.SetRedirect(ruleSet.SelectRedirect(results, info, einfo));

			result.SetHtmlTable(ruleSet.BuildHtmlTable(results));

			result.SetPassIds(RuleSet.FindPassIds(results));

			result.SetFailIds(RuleSet.FindFailIds(results));

			result.SetWarnIds(RuleSet.FindWarnIds(results));

			result.SetInfoIds(RuleSet.FindInfoIds(results));

			result.SetSuppressIds(RuleSet.FindSuppressIds(results));

			return result;
		}

		/// <summary>
		/// Returns the results of using the Rule Engine as a dataset
		/// </summary>
		/// Each row is a rule.  The columns are:
		///		Rule-Number
		///		Rule-Result
		///		Rule-Name
		///		Rule-Description
		///		Resulting-Property
		/// <param name="info">the info on the browser</param>
		/// <param name="einfo">the extended info on the browser</param>
		/// <returns>a dataset holding one row per rule</returns>
		public DataSet GetDataSet(BrowserObj info, ExtendedBrowserObj einfo)
		{
			RuleResult[] oa= ruleSet.EvaluateRules(info,einfo);
			
			DataSet os= new DataSet();
			DataTable ot= new DataTable("rules");

			ot.Columns.Add(new DataColumn("rule_number", System.Type.GetType("System.String")));
			ot.Columns.Add(new DataColumn("rule_result", System.Type.GetType("System.String")));
			ot.Columns.Add(new DataColumn("rule_name", System.Type.GetType("System.String")));
			ot.Columns.Add(new DataColumn("rule_description", System.Type.GetType("System.String")));
			ot.Columns.Add(new DataColumn("resulting_property", System.Type.GetType("System.String")));

			os.Tables.Add(ot);

			foreach(RuleResult test in oa)
			{
				DataRow nrow= ot.NewRow();
				nrow["rule_number"]= test.Id;
				nrow["rule_result"]= test.Type;
				nrow["rule_name"]= test.Name;
				nrow["rule_description"]= test.Message;
				nrow["resulting_property"]= test.Redirect;
				ot.Rows.Add(nrow);
			}

			return os;
		}


		static RuleEngine()
		{
			engineCache = new RuleEngineCache();
		}


	}
}
