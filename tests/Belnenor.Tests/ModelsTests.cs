using Belnenor.Models;
using Belnenor.Models.DTO;
using Xunit;

namespace Belnenor.Tests
{
    public class ModelsTests
    {
        [Fact]
        public void UserDtoCreateKeepsIdAndUserTypeForTheOfflineUser()
        {
            var dto = UserDto.Create(new User { Id = "u1", Name = "Ann", Email = "a@b.c", UserType = EUserType.Child });

            Assert.Equal("u1", dto.Id);
            Assert.Equal(EUserType.Child, dto.UserType);
            Assert.Equal("Ann", dto.Name);
            Assert.Null(dto.PurchasedCourses);
        }
    }
}
