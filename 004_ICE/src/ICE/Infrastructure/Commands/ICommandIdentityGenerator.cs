/*
 * Generates a string identity selected by the generic type argument T.
 */
using System.Security.Cryptography;
using ICE.Infrastructure.Utilities;


namespace ICE.Infrastructure.Commands
{
    public interface ICommandIdentityGenerator
    {        
        string Generate<T>();
    }
}
