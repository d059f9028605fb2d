using System;
using System.CodeDom.Compiler;
using System.IO;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Alnotor.Eaf references PresentationFramework, which Mono lacks: once loaded, its GetTypes()
    /// throws, and the scheduler's type search over every loaded assembly (SchedulerTests) would
    /// fail. So the entity is compiled and validated in a domain of its own.
    /// </summary>
    public class EafTests
    {
        /// <summary>An entity whose rule, as the desktop tools write them, wants a name.</summary>
        const string EntitySource = @"
using Alnotor.Eaf;
public class Counterparty : EntityObject
{
    public string Name { get { return (string)GetValue(""Name""); } set { SetValue(""Name"", value); } }

    protected override void OnValidate(ValidationResult result)
    {
        Validation.ValidatePropertyOnEmpty(result, this, GetType().GetProperty(""Name""), ""Наименование"", Name);
        base.OnValidate(result);
    }

    public static string Run()
    {
        var entity = new Counterparty();
        ValidationResult result = entity.Validate();
        BrokenRule rule = result.BrokenRules[0];
        string committed;
        try { entity.Commit(); committed = ""committed""; }
        catch (ValidationException ex) { committed = ""refused:"" + ex.Result.ErrorsCount + "":"" + entity.HaveUncommittedChanges(); }
        entity.Name = ""ООО Ромашка"";
        return string.Join(""|"", result.IsValid, result.ErrorsCount, result.BrokenRules.Count, rule.Message, rule.MemberName,
            object.ReferenceEquals(rule.ValidationResult, result), object.ReferenceEquals(result.ValidatedObject, entity), committed, entity.Validate().IsValid);
    }
}";

        public class Runner : MarshalByRefObject
        {
            public string Run(string eafPath)
            {
                var parameters = new CompilerParameters(new[] { eafPath, "System.dll" }) { GenerateInMemory = true };
                CompilerResults compiled = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(parameters, EntitySource);
                if (compiled.Errors.HasErrors) return "compile: " + compiled.Errors[0];
                return (string)compiled.CompiledAssembly.GetType("Counterparty").GetMethod("Run").Invoke(null, null);
            }
        }

        [Fact]
        public void EntityWithBrokenRuleGivesItsValidationResult()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            AppDomain domain = AppDomain.CreateDomain("eaf", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
                string result = runner.Run(Path.Combine(bin, "Alnotor.Eaf.dll"));
                // Invalid, one error "Поле Наименование не может быть пустым." on Name, the rule points back at its
                // result; the invalid entity is not committed (its change stays); with a name it is valid.
                Assert.Equal("False|1|1|Поле Наименование не может быть пустым.|Name|True|True|refused:1:True|True", result);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
