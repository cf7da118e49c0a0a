using System.Collections.Generic;
using Belnenor.Core;
using Belnenor.Core.ViewModels;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Belnenor.Models.DTO;
using MvvmCross;
using Xunit;

namespace Belnenor.Tests
{
    [Collection("Mvx")]
    public class AppTests
    {
        [Fact]
        public void AppInitializeRegistersOnlyWhatResolvesAndTextsComeFromTheSharedJson()
        {
            var ioc = PlatformTestRegistrations.Fresh();

            new App().Initialize();

            Assert.Contains(typeof(IUserService), ioc.Registered);
            foreach (var type in ioc.Registered)
                Assert.NotNull(Mvx.IoCProvider.Resolve(type));
            var menuItem = new MainMenuItemViewModel(new MainMenuItem(), false);
            Assert.Equal("Not available offline", menuItem.NotAvailableOfflineText);
            Assert.Equal("Log out", Mvx.IoCProvider.IoCConstruct<UserProfileViewModel>().GetText("logout"));
        }

        [Fact]
        public void MainMenuDtoMapsToTheMenuWithItsItems()
        {
            AutoMapperConfiguration.Configure();
            var dto = new MainMenuDto { MenuItems = new List<MainMenuItemDto> { new MainMenuItemDto { Title = "Courses", Type = (int)EMainMenuItemType.Url, Data = "u" } } };

            var menu = AutoMapper.Mapper.Map<MainMenuDto, MainMenu>(dto);

            Assert.Equal("Courses", Assert.Single(menu.MenuItems).Title);
            Assert.Equal(EMainMenuItemType.Url, menu.MenuItems[0].Type);
        }
    }
}
