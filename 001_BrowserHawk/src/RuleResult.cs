// The result of one test of a rule and of a whole rule. A test gives its name (the result's type),
// a plain text (the message) or an encoded one (the redirect URL); the rule adds its name and description.
internal class ExtendedTestResult
{
	internal string type;
	internal string message;
	internal string Redirect;

	internal ExtendedTestResult(string testName, string plainResult, string encodedResult)
	{
		type = testName;
		message = plainResult;
		Redirect = encodedResult;
	}

	internal string Type { get { return type; } }
	internal string Message { get { return message; } }
}

internal class RuleResult : ExtendedTestResult
{
	internal string id;
	internal string name;

	internal RuleResult(string id, string name, ExtendedTestResult testResult)
		: this(id, name, testResult.Type, testResult.Message, testResult.Redirect)
	{
	}

	internal RuleResult(string id, string name, string testName, string plainResult, string encodedResult)
		: base(testName, plainResult, encodedResult)
	{
		this.id = id;
		this.name = name;
	}

	internal string Id { get { return id; } }
	internal string Name { get { return name; } }
}
