/*
 * Delegate signatures for parser events: overall parsing success, and a grammar rule failing or
 * succeeding.
 */
namespace Alnotor.Parsing
{
    public delegate void ParsingSuccessedEventHandler(object sender, ParsingSuccessedEventArgs e);
    public delegate void GrammarRuleFailedEventHandler(object sender, GrammarRuleFailedEventArgs e);
    public delegate void GrammarRuleSuccessedEventHandler(object sender, GrammarRuleSuccessedEventArgs e);
}
