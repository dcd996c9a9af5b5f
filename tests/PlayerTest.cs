using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>A test played as a person plays: the example's player, its buttons pressed by name, the screen read by name.</summary>
    public abstract class PlayerTest
    {
        protected readonly Player _player = new Player();

        /// <summary>Presses each button in turn; each must be active and interactable.</summary>
        protected void Click(params string[] names)
        {
            // The player returns "" on a press; otherwise a reason such as "button X is covered",
            // which the assertion shows.
            foreach (string name in names) Assert.Equal("", _player.Click(name));
        }

        /// <summary>
        /// GameObject.Find sees only active objects, so a hidden object counts as not shown.
        /// </summary>
        protected static bool Shown(string name) => GameObject.Find(name) != null;

        protected static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;
    }
}
