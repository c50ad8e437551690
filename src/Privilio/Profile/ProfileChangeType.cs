/*
 * The kind of change that a Profile reports through ProfileChangingArgs and ProfileChangedArgs.
 */
namespace Privilio.Profile
{
    public enum ProfileChangeType
    {
        SetValue
    }
}
