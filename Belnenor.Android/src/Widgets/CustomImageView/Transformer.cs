/*
 * Keeps one shared table that maps AppImageViewTransform values to Picasso transformations and
 * adds the matching one to an image request.
 */
using Square.Picasso;

namespace Belnenor.Android.Widgets.CustomImageView
{
    using System.Collections.Generic;
    using Transform;

    public class Transformer
    {
        private static readonly Transformer instance = new Transformer();

        private static Dictionary<AppImageViewTransform, ITransformation> transformations;

        private Transformer()
        {
            // The static table is filled by this private constructor, which runs once when the
            // static instance field is initialized.
            transformations = new Dictionary<AppImageViewTransform, ITransformation>();
            transformations.Add(AppImageViewTransform.Circle, new CircleTransformation());
        }

        public static Transformer Instance
        {
            get { return instance; }
        }

        public void Apply(RequestCreator requestCreator, AppImageViewTransform transform)
        {
            ITransformation transformer;
            // Values with no entry, anything but Circle here, leave the request unchanged.
            if (transformations.TryGetValue(transform, out transformer))
            {
                requestCreator.Transform(transformer);
            }
        }
    }
}
