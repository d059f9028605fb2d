using System.Reflection;
using Alnotor.Eaf;
using Xunit;

namespace Enterprise.Tests
{
    public class EafTests
    {
        /// <summary>An entity whose rule, as the desktop tools write them, wants a name.</summary>
        class Counterparty : EntityObject
        {
            public string Name
            {
                get { return (string)GetValue("Name"); }
                set { SetValue("Name", value); }
            }

            protected override void OnValidate(ValidationResult result)
            {
                Validation.ValidatePropertyOnEmpty(result, this, GetType().GetProperty("Name"), "Наименование", Name);
                base.OnValidate(result);
            }
        }

        [Fact]
        public void EntityWithBrokenRuleGivesItsValidationResult()
        {
            var entity = new Counterparty();
            ValidationResult result = entity.Validate();

            Assert.False(result.IsValid);
            Assert.Same(entity, result.ValidatedObject);
            Assert.Equal(1, result.ErrorsCount);
            BrokenRule rule = Assert.Single(result.BrokenRules);
            Assert.Equal("Поле Наименование не может быть пустым.", rule.Message);
            Assert.Equal("Name", rule.MemberName);
            Assert.Same(result, rule.ValidationResult);

            // An invalid entity is not committed: its change stays, the exception carries the result.
            var ex = Assert.Throws<ValidationException>(() => entity.Commit());
            Assert.Equal(1, ex.Result.ErrorsCount);
            Assert.True(entity.HaveUncommittedChanges());

            entity.Name = "ООО Ромашка";
            Assert.True(entity.Validate().IsValid);
        }
    }
}
