using NORRATEC.Extensions.Subjects;
using NORRATEC.Mvvm.Interfaces;

namespace NORRATEC.Mvvm.Subjects
{
    /// <summary>
    /// Tells the Shell navigation service that a Shell page has created its view model, so the
    /// view model can be initialized with the navigation's parameter.
    /// </summary>
    public class ShellViewModelCreatedSubject : NorratecSubject<IShellViewModelBase>
    {
    }
}
