/*
 * Declares the contact-service interface, which requires no members of its implementers.
 */
namespace BogheCore.Services
{
    public interface IContactService
    {
    }
}
