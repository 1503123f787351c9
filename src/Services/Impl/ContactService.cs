/*
 * Fulfils the memberless IContactService with a class that adds nothing of its own.
 */
using BogheCore.Services;

namespace BogheApp.Services.Impl
{
    public class ContactService : IContactService
    {
    }
}
