/*
 * Defines the market street chunk with a Portuguese/English title and spawns a cat and an Egyptian
 * woman around the "Well" anchor in GenerateCharacters. Both Spawn calls share the recipe and
 * offset locals and pass the same anchor and chunk names. They differ only in recipe, dialogue and
 * offset.
 */
using UnityEngine;

public class MarketHall : ScenarioChunk
{
    public MarketHall() { }

    public override DataLocalized GetTitle => new DataLocalized("Rua da Feira Egípicia", "Street of Egypt's Market");

    public override void GenerateCharacters()
    {
        // Each is placed at the "Well" spot plus its offset; the look is left zero.
        string recipe = "Cat";
        // Ten units back gives (0, 0, -10), and the woman's offset mirrors it at (0, 0, 10), so
        // the two stand 20 units apart along z from the same anchor.
        Vector3 offset = Vector3.back * 10f;
        {
            // The cat's dialogue is four Portuguese/English pairs of meows that grow longer with
            // each pair, filling string slots the other characters leave empty.
            CharacterManager.Spawn(null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
      "Miau", "Meow", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "Miiaaauuu", "Meeoowwww", "Miiiiiiiiaaaaaaaaaaaaaaauuuuuuuuuu", "Meeeeeeeeeeooooooooooooooooowwwwww",
      "Miiiiiiiiiiiiiiiiiiiaaaaaaaaaaaaaaaaaaaaaaauuuuuuuuuuuuuuuuuuu", "Meeeeeeeeeeeeeeeeeeeeeeeoooooooooooooooooooooooooowwwwwwwwwwwwwwwwwwww",
        default(Vector3), null, string.Empty, "Well", "MarketHall", string.Empty, string.Empty, string.Empty, default(Vector3), string.Empty,
      string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false, offset, default(Vector2), 0f, 0f, 0f, null, new Vector3(),
      true, true, true, 1f, true, new Vector3(), "MarketHall", null, string.Empty, false, new Vector3(), 1f, false, false);
        };
        // recipe and offset are overwritten for the second spawn; the other arguments match the
        // cat's call.
        recipe = "EgyptianWoman";
        offset = Vector3.forward * 10f;
        {
            // Only two dialogue pairs are filled here, and the remaining dialogue slots stay empty
            // strings.
            CharacterManager.Spawn(null, string.Empty, recipe, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
      "Nós egípicios temos nossa própria escrita..", "We egytpians have our own writing..",
      "Muito mais avançado que outros povos!", "Much more advanced than other people!", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
        default(Vector3), null, string.Empty, "Well", "MarketHall", string.Empty, string.Empty, string.Empty, default(Vector3), string.Empty,
      string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false, offset, default(Vector2), 0f, 0f, 0f, null, new Vector3(),
      true, true, true, 1f, true, new Vector3(), "MarketHall", null, string.Empty, false, new Vector3(), 1f, false, false);
        }
    }
}
