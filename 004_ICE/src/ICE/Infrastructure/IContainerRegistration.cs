/*
 * Lets a module add its registrations through the registration builder.
 */
using ICE.Infrastructure.IoC;

namespace ICE.Infrastructure
{
    public interface IContainerRegistration
    {
        void ConfigureContainer(IRegistrationBuilder builder);
    }
}
