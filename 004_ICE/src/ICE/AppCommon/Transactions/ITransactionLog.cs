/*
 * Declares the transaction log, which records three kinds of entries asynchronously: a command
 * DTO, a list of domain types, and a message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ICE.Infrastructure.Commands;
using ICE.Infrastructure.Logging;
using ICE.Infrastructure.Utilities;
using ICE.Infrastructure.Messaging;

namespace ICE.AppCommon.Transactions
{
        public interface ITransactionLog
        {        
            Task RegisterCommand(ICommandDto command);            
            Task RegisterDomain(IList<Type> domains);            
            Task RegisterMessage(IMessage message);
        }
}
