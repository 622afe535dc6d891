/*
 * Carries an operation's outcome as a success flag and an error message. A new instance reports
 * failure with an empty message until a caller sets them.
 */
namespace Jallavik.ASM.AssetConfig
{
    public class SetMultipleStateResult
    {
        private bool succeeded;
        private string errorMessage;

        public SetMultipleStateResult()
        {
            succeeded = false;
            errorMessage = "";
        }

        public bool Succeeded
        {
            get { return succeeded; }
            set { succeeded = value; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }
    }
}
