// Stand-in for the Facebook SDK (Facebook.Unity): BearTrap imports the namespace and calls nothing in it.
namespace Facebook.Unity
{
    public static class FB { }
}
