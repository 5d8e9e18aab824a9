/*
 * Abstract base for model classes; it declares no members or behaviour.
 */
namespace CalneVel.Models

{
    public abstract class AppModel
    {
        protected AppModel()
        {
        }
    }
}
