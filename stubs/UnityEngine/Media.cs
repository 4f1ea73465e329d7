// Stand-in for Unity's assets and renderers: Sprite, Texture/Texture2D (PNG through the
// StbImageSharp/StbImageWriteSharp packages), TextAsset, AudioClip, Renderer, SpriteRenderer and
// Material. Nothing is drawn: the renderers only keep what the scripts set on them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>An RGBA picture held in memory (rows top to bottom, as PNG stores them).</summary>
    public sealed class Texture2D : Texture
    {
        private byte[] _pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new byte[width * height * 4];
        }

        /// <summary>Decodes a PNG (or another format stb reads) and takes its size; false when the
        /// bytes are not a picture, leaving the texture as it was.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            StbImageSharp.ImageResult image;
            try
            {
                image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            width = image.Width;
            height = image.Height;
            _pixels = image.Data;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            using (var stream = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(_pixels, width, height,
                    StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>A named sprite without pixels, for placeholder art made by the host.</summary>
        public Sprite(string name)
        {
            this.name = name;
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            var sprite = new Sprite(texture == null ? "" : texture.name);
            sprite.texture = texture;
            return sprite;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text)
        {
            this.text = text ?? "";
        }
    }

    /// <summary>A named sound without samples.</summary>
    public sealed class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>Keeps colors by shader property name.</summary>
    public class Material : Object
    {
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        public Material(string name)
        {
            this.name = name;
        }

        public void SetColor(string propertyName, Color color)
        {
            _colors[propertyName] = color;
        }
    }

    public class Renderer : Component
    {
        private Material _material;

        /// <summary>This renderer's own material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (_material == null) _material = new Material(name + " (Instance)");
                return _material;
            }
            set { _material = value; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
