/*
 * Contract for a problem that is checked and fixed with string-keyed parameters, returning
 * CheckResult.
 */
using System.Collections.Generic;

namespace Alnotor.Requirements.Problems
{
    public interface IProblem
    {
        CheckResult Check(Dictionary<string, object> param);
        CheckResult Fix(Dictionary<string, object> param);
        bool NeedFix();
    }
}
