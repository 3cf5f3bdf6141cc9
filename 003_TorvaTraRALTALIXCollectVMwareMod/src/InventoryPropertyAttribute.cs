using System;

namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    /// <summary>
    /// Marks a property of an <see cref="InventoryObject"/> as filled from the retrieved property of the given path.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class InventoryPropertyAttribute : Attribute
    {
        public string Path { get; }

        public InventoryPropertyAttribute(string path)
        {
            this.Path = path;
        }
    }
}
