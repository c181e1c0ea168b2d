/*
 * Contract for filling in a view's display text and its menu.
 */
namespace BELRORO
{
    public interface ISetup
    {
        void SetupText();
        void SetupMenu();
    }
}
