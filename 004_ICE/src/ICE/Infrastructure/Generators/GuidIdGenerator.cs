/*
 * Generates IDs as new GUIDs formatted as 32 hex digits without hyphens.
 */
using System;

namespace ICE.Infrastructure.Generators
{
    public abstract class GuidIdGenerator : GenericGenerator<string>
    {
        public override string Generate()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
