/*
 * Signature for callbacks raised when a modification changes; it carries no arguments.
 */
namespace RALVALOR.Core.Modifications
{
    public delegate void ModificationChangedHandler();
}
