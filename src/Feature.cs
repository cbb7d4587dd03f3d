/*
 * A Systems subclass whose two constructors do nothing, ignoring the name argument.
 */
using Entitas;

public class Feature : Systems
{
    public Feature(string name)
    {
    }

    public Feature()
    {
    }
}
