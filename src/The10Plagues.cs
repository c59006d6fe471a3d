/*
 * Builds a three-choice quiz for one plague and runs it through ChoiceController. Get3Options
 * picks the correct plague name plus two neighbouring names, GameplayPlagues builds the options in
 * English and Portuguese, shuffles them and passes the position of the correct English answer to
 * the choice gameplay.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class The10Plagues : MonoBehaviour
{

    /// <summary>
    /// Each read returns a new array, so shuffling a result never alters later reads.
    /// </summary>
    public static string[] Get10PlaguesUsa
    {
        get
        {
            return new string[]
            {
            "Water into blood",
            "Frogs",
            "Lice",
            "Flies",
            "Diseased livestock",
            "Boils",
            "Thunderstorm",
            "Locusts",
            "Darkness",
            "Death of firstborn"
            };
        }
    }
    public static string[] Get10PlaguesBra
    {
        get
        {
            return new string[]
            {
            "Rio de Sangue",
            "Rãs",
            "Piolhos",
            "Moscas",
            "Animais Doentes",
            "Úlceras",
            "Granizos",
            "Gafanhotos",
            "Escuridão",
            "Morte dos primogênitos"
            };
        }
    }

    /// <summary>
    /// Neighbours come from the ends of the list: index 4 gives 4, 3, 5; index 0 gives 0, 2, 1;
    /// index 9 gives 9, 8, 7. The array needs at least three entries.
    /// </summary>
    static string[] Get3Options( int plagueIndex, string[] array)
    {
        string[] result = new string[3];

        int l = array.Length;

        result[0] = array[plagueIndex];
        result[1] = plagueIndex > 0 ? array[plagueIndex - 1] : array[plagueIndex + 2];
        result[2] = plagueIndex < l - 1 ? array[plagueIndex + 1] : array[plagueIndex - 2];

        return result;
    }

    public static IEnumerator GameplayPlagues(int plague)
    {

        string[] optionsUsa = Get3Options( plague, Get10PlaguesUsa);
        string[] optionsBra = Get3Options(plague, Get10PlaguesBra);

        // The correct answer sits at slot 0 before shuffling, so it is saved here to find its new
        // position afterwards.
        string rightAnswer = optionsUsa[0];

        RandomUtils.Shuffle(optionsBra, optionsUsa);

        // The answer's index is looked up in the English array after the shuffle.
        int rightAnswerRandom = optionsUsa.ToList().IndexOf(rightAnswer);

        yield return ChoiceController.GameplayChoice("Choose the Right Plague", "Escolha corretamente a próxima Praga", rightAnswerRandom, optionsBra, optionsUsa);

    }



}
