using System.Collections.Generic;

namespace EvviTo.API
{
    /// <summary>
    /// Outcome of validating a return JSON against its schema: whether it is valid and the
    /// error texts found. ErrorList is null when the validation itself could not run.
    /// </summary>
    public class JSonValidatorResponse
    {
        public bool Valid { get; set; }

        public IList<string> ErrorList { get; set; }
    }
}
