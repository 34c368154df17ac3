/*
 * A selectable intro role button that keeps its role, skateboard, effect and name text, and swaps
 * its image between the original and pressed sprites when selected changes. IntroRoleDefaultDress
 * holds a role's default dress, colours, eyeball and name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

namespace Game
{
    public class GameIntroSelectRoleButton : TallenorUINormalButton
    {
        [HideInInspector]
        public TallenorRoleEntity roleEntity;
        [HideInInspector]
        public GameObject effect;
        [HideInInspector]
        public SkateboardControl skateboard;
        [HideInInspector]
        public Text nameText;
        [HideInInspector]
        public IntroRoleDefaultDress roleCongfig;

        public int mIndex;

        private Sprite mOriginSprite;
        private Sprite mClickSprite;
        private bool _select;
        /// <summary>
        /// Setting this swaps the main image to the cached pressed or original sprite.
        /// </summary>
        public bool selected {
            get
            {
                return _select;
            }
            set
            {
                _select = value;
                if (_select)
                {
                    MainImage.sprite = mClickSprite;
                }
                else
                {
                    MainImage.sprite = mOriginSprite;
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // Requires a child named "name" with a Text component.
            nameText = transform.FindChild("name").GetComponent<Text>();
        }

        protected override void Start()
        {
            base.Start();
            // Both sprites are cached in Start, so selected should be set only after Start has
            // run.
            mOriginSprite = MainImage.sprite;
            mClickSprite = pressSprite.Value;
        }
    }

    public class IntroRoleDefaultDress
    {
        public List<string> dress;
        public int hairColor;
        public int skinColor;
        public int eyeball;
        public string name;
    }
}
