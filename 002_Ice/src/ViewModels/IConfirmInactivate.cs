/*
 * Lets callers ask, through a single boolean check, whether an implementer may now be inactivated.
 */
namespace Ice.ViewModels
{
    /// <summary>
    /// this is added so we only have to do pass this to the other functions and do not add the whole view to this project and the api library.
    /// </summary>
    internal interface IConfirmInactivate
    {
        bool CanInactivate();
    }
}
