// The result of one test of a rule and of a whole rule (missing from the first commit; written from
// their callers in Rule.cs, RuleSet.cs and RuleEngine.cs). A test gives its name (the result's type),
// a plain text (the message) or an encoded one (the redirect URL); the rule adds its name and description.
internal class ExtendedTestResult
{
	internal string a;
	internal string b;
	internal string Redirect;

	internal ExtendedTestResult(string testName, string plainResult, string encodedResult)
	{
		a = testName;
		b = plainResult;
		Redirect = encodedResult;
	}

	internal string Type { get { return a; } }
	internal string Message { get { return b; } }
}

internal class RuleResult : ExtendedTestResult
{
	internal string ir;
	internal string iq;

	internal RuleResult(string id, string name, ExtendedTestResult testResult)
		: this(id, name, testResult.a, testResult.b, testResult.Redirect)
	{
	}

	internal RuleResult(string id, string name, string testName, string plainResult, string encodedResult)
		: base(testName, plainResult, encodedResult)
	{
		ir = id;
		iq = name;
	}

	internal string Id { get { return ir; } }
	internal string Name { get { return iq; } }
	internal string io { get { return Redirect; } }
}
