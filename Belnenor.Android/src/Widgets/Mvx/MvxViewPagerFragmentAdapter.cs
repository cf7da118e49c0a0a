using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace MvxViewPager.Droid.Adapters
{
    /// <summary>
    /// One pager page: the fragment type and the view model it shows; Fragment is created on first
    /// use.
    /// </summary>
    public class FragmentInfo
    {
        public Type FragmentType { get; }
        public object ViewModel { get; }
        public Fragment Fragment { get; set; }

        public FragmentInfo(Type fragmentType, object viewModel)
        {
            FragmentType = fragmentType;
            ViewModel = viewModel;
        }
    }

    /// <summary>
    /// Pager of fragments, one per FragmentInfo, each added to the pager's container when its page
    /// is shown and removed when the pager drops it.
    /// </summary>
    public class MvxViewPagerFragmentAdapter : PagerAdapter
    {
        private readonly Context context;
        private readonly FragmentManager fragmentManager;

        public List<FragmentInfo> FragmentsInfo { get; }

        public MvxViewPagerFragmentAdapter(Context context, FragmentManager fragmentManager, List<FragmentInfo> fragmentsInfo)
        {
            this.context = context;
            this.fragmentManager = fragmentManager;
            FragmentsInfo = fragmentsInfo;
        }

        public override int Count => FragmentsInfo.Count;

        public Fragment GetItem(int position)
        {
            var info = FragmentsInfo[position];
            if (info.Fragment == null)
            {
                info.Fragment = (Fragment)Activator.CreateInstance(info.FragmentType);
                // A page without a view model gets it from its host later.
                if (info.Fragment is MvxFragment mvxFragment && info.ViewModel != null)
                {
                    mvxFragment.ViewModel = info.ViewModel as IMvxViewModel;
                }
            }
            return info.Fragment;
        }

        public void RemoveFragment(int position)
        {
            var fragment = FragmentsInfo[position].Fragment;
            FragmentsInfo.RemoveAt(position);
            if (fragment != null && fragment.IsAdded)
            {
                fragmentManager.BeginTransaction().Remove(fragment).Commit();
            }
            NotifyDataSetChanged();
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            if (!fragment.IsAdded)
            {
                fragmentManager.BeginTransaction().Add(container.Id, fragment).Commit();
            }
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            fragmentManager.BeginTransaction().Remove((Fragment)objectValue).Commit();
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
        {
            return ((Fragment)objectValue).View == view;
        }
    }
}
