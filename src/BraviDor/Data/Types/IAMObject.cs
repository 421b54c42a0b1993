using System;

namespace BraviDor.Data.Types
{
    /// <summary>
    /// Identity shared by the objects of an environment that the menu shows (collections, layers,
    /// packages, package categories, computers, user-targeted layers, components).
    /// </summary>
    public interface IAMObject
    {
        Guid Id { get; }

        string Name { get; }
    }
}
