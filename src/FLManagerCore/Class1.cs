/*
 * Declares an empty public class that holds no state or behavior.
 */
namespace FLManagerCore
{
    public class Class1
    {
    }
}
