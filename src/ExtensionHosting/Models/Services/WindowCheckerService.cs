/*
 * Window checker implementation with no members.
 */
using ExtensionHosting.Models.Services.Interfaces;

namespace ExtensionHosting.Models.Services
{
    public class WindowCheckerService : IWindowCheckerService { }
}
