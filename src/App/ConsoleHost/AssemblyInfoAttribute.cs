/*
 * Attribute taking one string argument that its constructor ignores; it stores nothing.
 */
using System;

namespace App.ConsoleHost
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
