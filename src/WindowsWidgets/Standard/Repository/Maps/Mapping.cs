/*
 * Mapping implementation with no members.
 */
using WindowsWidgets.Standard.Repository.Maps.Interfaces;

namespace WindowsWidgets.Standard.Repository.Maps
{
    public class Mapping : IMapping { }
}
