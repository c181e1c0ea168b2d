/*
 * Contract with one member, a parameterless Refresh call.
 */
namespace BELRORO
{
    public interface ITestDTMView
    {
        void Refresh();
    }
}
