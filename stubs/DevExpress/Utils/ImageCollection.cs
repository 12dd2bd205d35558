// Stand-in for DevExpress.Utils.ImageCollection (a list of images with names) and
// ImageCollectionStreamer (its serialized form in form resources).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>The images of an ImageCollection, each with a name.</summary>
    public class ImageCollectionImages
    {
        private readonly List<Image> images = new List<Image>();
        private readonly List<string> names = new List<string>();

        internal int Count { get { return images.Count; } }

        public void SetKeyName(int index, string name)
        {
            names[index] = name;
        }

        internal void Insert(int index, Image image, string name)
        {
            index = Math.Max(0, Math.Min(index, images.Count));
            images.Insert(index, image);
            names.Insert(index, name);
        }
    }

    /// <summary>Serialized images of an ImageCollection, as form resources hold them.</summary>
    public class ImageCollectionStreamer
    {
        /// <summary>Read from a form's resources (the file the resource names).</summary>
        public ImageCollectionStreamer(System.IO.Stream stream)
        {
        }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection()
        {
            Images = new ImageCollectionImages();
            ImageSize = new Size(16, 16);
        }

        public ImageCollection(IContainer container) : this()
        {
            container.Add(this);
        }

        public ImageCollectionImages Images { get; private set; }
        public Size ImageSize { get; set; }
        public ImageCollectionStreamer ImageStream { get; set; }

        public void AddImage(Image image, string key)
        {
            Images.Insert(Images.Count, image, key);
        }

        /// <summary>Inserts image at index (resourceType names where it came from).</summary>
        public void InsertImage(Image image, string name, Type resourceType, int index)
        {
            Images.Insert(index, image, name);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
