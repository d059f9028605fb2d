/*
 * Shared broken-rule definitions and static checks that add BrokenRule entries to a
 * ValidationResult. The checks only add rules and never remove ones already present.
 */
using System;
using System.Reflection;


namespace Alnotor.Eaf
{
    public class Validation
    {
		public static readonly BrokenRuleDefinition emptyTextErrorDifinition;
		public static readonly BrokenRuleDefinition barcodeTextErrorDifinition;
		public static readonly BrokenRuleDefinition barcodeDublicateErrorDifinition;
		public static readonly BrokenRuleDefinition barcodeSymbolsErrorDifinition;
		private static BrokenRuleDefinition textShouldHaveOnlyDigits;


		static Validation()
		{
			// The {0} and {1} placeholders are filled from the object array passed to each
			// BrokenRule.
			textShouldHaveOnlyDigits = new BrokenRuleDefinition(BrokenRuleType.Error, "{0} должен содержать только цифры.");
			barcodeTextErrorDifinition = new BrokenRuleDefinition(BrokenRuleType.Error, "Запрещенный символ в штрихкоде: '{0}' (код {1}).");
			barcodeDublicateErrorDifinition = new BrokenRuleDefinition(BrokenRuleType.Error, "Дублирование штрихкода {0}.");
			emptyTextErrorDifinition = new BrokenRuleDefinition(BrokenRuleType.Error, "Поле {0} не может быть пустым.");
			barcodeSymbolsErrorDifinition = new BrokenRuleDefinition(BrokenRuleType.Error, "Неразрешенный символ в штрихкоде: '{0}'.");
		}
		public static void ValidateBarcodeOnSymbols(ValidationResult result, object item, PropertyInfo pI, string value)
		{
			if (value.IsEmptyOrNull()) return;
			value = value.ToString().Trim();

			// Any character outside printable ASCII, from space through tilde, is reported. Only
			// the first such character is named, as a single rule. Example: '12é4' gives one rule
			// for 'é'.
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[^\x20-\x7E]",
				System.Text.RegularExpressions.RegexOptions.Compiled);

			var m = regex.Match(value);
			if (m.Success)
			{
				BrokenRule brokenRule = new BrokenRule(barcodeSymbolsErrorDifinition, item, pI, new object[] {m.Value});
				result.BrokenRules.Add(brokenRule);
			}
		}
		public static void ValidateTextHaveOnlyDigits(ValidationResult result, object item, PropertyInfo pI, string propertyAlias, string value)
		{
			// One rule is added per non-digit character, so '12a4b' adds two identical rules.
			// char.IsDigit also accepts Unicode decimal digits outside 0-9.
			foreach (char digit in value)
			{
				if (!char.IsDigit(digit))
					result.BrokenRules.Add(new BrokenRule(Validation.textShouldHaveOnlyDigits, item, pI, new object[] { propertyAlias }));
			}
		}
		public static void ValidatePropertyOnEmpty(ValidationResult result, object item, PropertyInfo pI, string propertyAlias, object value)
		{
			// Strings fail when null or empty, and other values fail only when null, so 0 or
			// whitespace-only text passes.
			if (value is string)
			{
				if (string.IsNullOrEmpty(value as string))
				{
					BrokenRule brokenRule = new BrokenRule(Validation.emptyTextErrorDifinition, item, pI, new object[] { propertyAlias });
					result.BrokenRules.Add(brokenRule);
				}
			}
			else
			{
				if (value == null)
				{
					BrokenRule brokenRule = new BrokenRule(Validation.emptyTextErrorDifinition, item, pI, new object[] { propertyAlias });
					result.BrokenRules.Add(brokenRule);
				}
			}
		}
    }
}
