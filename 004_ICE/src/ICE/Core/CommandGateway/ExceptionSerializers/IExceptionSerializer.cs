/*
 * Declares how exceptions are turned into strings and rebuilt from them. A factory hands out a
 * serializer per exception type, given as a Type argument or as a generic parameter.
 * ISpecificExceptionSerializer adds the one type that a serializer reports it handles.
 */
using System;

namespace ICE.Core.CommandGateway.ExceptionSerializers
{
    public interface IExceptionSerializer
    {
        Exception Deserialize(string serializedException, Type strictType);

        string Serialize(Exception exception);
    }

    public interface IExceptionSerializerFactory
    {
        IExceptionSerializer Get(Type exceptionType);

        IExceptionSerializer Get<TException>() where TException : Exception;
    }

    public interface ISpecificExceptionSerializer : IExceptionSerializer
    {
        Type SerializedType { get; }
    }
}
