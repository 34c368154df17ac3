// Stand-in for UnityEngine.Material, ProceduralMaterial, Shader (Unity engine): a material is its shader and a table
// of named properties; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// A new Shader is returned for any name here, while Unity returns null when no shader of
        /// that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();

        public Shader shader { get; set; }

        internal Material() { }
        public Material(Shader shader) { this.shader = shader; }

        internal override Object CloneAsset()
        {
            var m = (Material)base.CloneAsset();
            m.props = new Dictionary<string, object>(props);
            return m;
        }

        T Get<T>(string key, T unset) { object v; return props.TryGetValue(key, out v) ? (T)v : unset; }

        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetFloat(string name, float value) { props[name] = value; }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public Texture mainTexture { get { return Get<Texture>("_MainTex", null); } set { props["_MainTex"] = value; } }
    }

    public class ProceduralMaterial : Material
    {
        internal ProceduralMaterial() { }

        public void SetProceduralColor(string inputName, Color value) { SetColor(inputName, value); }
        public void SetProceduralFloat(string inputName, float value) { SetFloat(inputName, value); }
        public void RebuildTextures() { }
    }
}
