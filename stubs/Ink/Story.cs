// Stand-in for inkle's ink runtime (Ink.Runtime): hands each story on to inkjs, the JavaScript port of ink,
// run in Jint; one engine, loaded once, serves every story.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jint;
using Jint.Native;

namespace Ink.Runtime
{
    public class Story
    {
        static readonly Lazy<Engine> inkjs = new Lazy<Engine>(() => new Engine()
            .Execute("var exports = {}; var module = {exports: exports};")
            .Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ink.js"))));

        readonly JsValue story;

        public Story(string json)
        {
            story = inkjs.Value.Construct(inkjs.Value.Evaluate("module.exports.Story"), json);
        }

        public bool canContinue { get { return story.Get("canContinue").AsBoolean(); } }

        public List<string> currentTags
        {
            get { return story.Get("currentTags").AsArray().Select(tag => tag.AsString()).ToList(); }
        }

        public List<Choice> currentChoices
        {
            get
            {
                return story.Get("currentChoices").AsArray()
                    .Select(choice => new Choice { index = (int)choice.Get("index").AsNumber(), text = choice.Get("text").AsString() })
                    .ToList();
            }
        }

        public string Continue()
        {
            return Call("Continue").AsString();
        }

        public void ChooseChoiceIndex(int choiceIdx)
        {
            Call("ChooseChoiceIndex", choiceIdx);
        }

        JsValue Call(string method, params JsValue[] arguments)
        {
            return inkjs.Value.Invoke(story.Get(method), story, arguments);
        }
    }

    /// <summary>
    /// Only index and text are carried here, where the ink runtime's Choice has more members.
    /// </summary>
    public class Choice
    {
        public int index;
        public string text;
    }
}
