/*
 * Base for generators whose subclasses supply Generate to produce a T.
 */
namespace ICE.Infrastructure.Generators
{
    public abstract class GenericGenerator<T>:IGenerator<T>
    {
        public abstract T Generate();
    }
}
