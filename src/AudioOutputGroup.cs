using UMP;
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// This class holds all the <see cref="UMP.AudioOutput"/>`s of a media player.
/// </summary>
class AudioOutputGroup
{
    #region PrivateVariables

    /// <summary>
    /// All of the <see cref="UMP.AudioOutput"/>`s.
    /// </summary>
    private readonly AudioOutput[] _allOutputs;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="AudioOutputGroup"/> class.
    /// </summary>
    /// <param name="outputs">A array containing all the <see cref="UMP.AudioOutput"/>`s.</param>
    public AudioOutputGroup(AudioOutput[] outputs)
    {
        // The caller's array is kept as the same instance, so later changes to its elements show
        // up in this group.
        _allOutputs = outputs;

        // Init runs only when every output has an AudioSource; otherwise none of the outputs is
        // initialised.
        if (_allOutputs == null || !HasValidOutputs())
            return;

        foreach (AudioOutput ao in _allOutputs)
            ao.Init();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Gives an array to buffer to the output with the specified id.
    /// </summary>
    /// <param name="id">Unique id for the <see cref="UMP.AudioOutput"/>.</param>
    /// <param name="data">The <see cref="float"/>[] array to buffer.</param>
    /// <returns>
    /// Returns true when the array is buffered; otherwise false.
    /// </returns>
    public bool SetOutputData(int id, float[] data)
    {
        if (_allOutputs != null && HasValidOutputs())
            foreach (AudioOutput ao in _allOutputs)
            {
                // The first output whose Id matches takes the data, and the search stops there.
                if (ao.Id == id)
                {
                    ao.Data = data;
                    return true;
                }
            }

        // Returns false both when no output has this id and when any output is invalid.
        return false;
    }

    /// <summary>
    /// Gives an array to buffer to the output with the specified id.
    /// </summary>
    /// <param name="id">Unique id for the <see cref="UMP.AudioOutput"/>.</param>
    /// <param name="data">The <see cref="float"/>[] array to buffer.</param>
    /// <returns>
    /// Returns true when the array is buffered; otherwise false.
    /// </returns>
    public bool SetDataById(int id, float[] data)
    {
        if (_allOutputs != null && HasValidOutputs())
            foreach (AudioOutput ao in _allOutputs)
            {
                if (ao.Id == id)
                {
                    ao.Data = data;
                    return true;
                }
            }

        // Returns false both when no output has this id and when any output is invalid.
        return false;
    }

    /// <summary>
    /// Clears the buffered data of all outputs.
    /// </summary>
    public void ClearData()
    {
        // Setting Data to null makes the data checks report false until new data is set.
        if (_allOutputs != null && HasValidOutputs())
            foreach (AudioOutput ao in _allOutputs)
                ao.Data = null;
    }

    /// <summary>
    /// Clears the buffered data of all outputs.
    /// </summary>
    public void ResetData()
    {
        if (_allOutputs != null && HasValidOutputs())
            foreach (AudioOutput ao in _allOutputs)
                ao.Data = null;
    }

    /// <summary>
    /// Plays all outputs.
    /// </summary>
    public void Play()
    {
        if (_allOutputs != null && HasValidOutputs())
            foreach (AudioOutput ao in _allOutputs)
                ao.Play();
    }

    /// <summary>
    /// Plays all outputs.
    /// </summary>
    public void PlayOutputs()
    {
        if (_allOutputs != null && HasValidOutputs())
            foreach (AudioOutput ao in _allOutputs)
                ao.Play();
    }

    /// <summary>
    /// Pauses all outputs.
    /// </summary>
    public void Pause()
    {
        if (_allOutputs != null && HasValidOutputs())
            foreach (AudioOutput ao in _allOutputs)
                ao.Pause();
    }

    /// <summary>
    /// Pauses all outputs.
    /// </summary>
    public void PauseOutputs()
    {
        if (_allOutputs != null && HasValidOutputs())
            foreach (AudioOutput ao in _allOutputs)
                ao.Pause();
    }

    /// <summary>
    /// Stops all outputs.
    /// </summary>
    public void Stop()
    {
        if (_allOutputs != null && HasValidOutputs())
            foreach (AudioOutput ao in _allOutputs)
                ao.Stop();
    }

    /// <summary>
    /// Stops all outputs.
    /// </summary>
    public void StopOutputs()
    {
        if (_allOutputs != null && HasValidOutputs())
            foreach (AudioOutput ao in _allOutputs)
                ao.Stop();
    }

    #endregion

    #region Checks

    /// <summary>
    /// Checks if all of the AudioSources are set.
    /// </summary>
    /// <returns>
    /// <c>true</c> if all are set; otherwise, <c>false</c>.
    /// </returns>
    public bool HasValidOutputs()
    {
        // A null array counts as valid, and so does an empty one; one null output or one output
        // without an AudioSource makes the whole group invalid.
        if (_allOutputs != null)
            foreach (AudioOutput ao in _allOutputs)
                if (ao == null || ao.AudioSource == null)
                    return false;

        // Every other member checks this result first, so a single invalid output makes all of
        // them skip every output rather than only the bad one.
        return true;
    }

    /// <summary>
    /// Checks if all of the AudioSources are set.
    /// </summary>
    /// <returns>
    /// <c>true</c> if all are set; otherwise, <c>false</c>.
    /// </returns>
    public bool AllOutputsValid()
    {
        if (_allOutputs != null)
            foreach (AudioOutput ao in _allOutputs)
                if (ao == null || ao.AudioSource == null)
                    return false;

        return true;
    }

    /// <summary>
    /// Checks if all outputs hold buffered data.
    /// </summary>
    /// <returns>
    /// <c>true</c> if all hold data; otherwise, <c>false</c>.
    /// </returns>
    public bool AllHaveData()
    {
        // When the array is null, empty or holds an invalid output, the loop never runs and this
        // reports true, so a true result does not prove that any data is present.
        if (_allOutputs != null && HasValidOutputs())
            foreach (AudioOutput ao in _allOutputs)
                if (ao.Data == null)
                    return false;

        return true;
    }

    /// <summary>
    /// Checks if all outputs hold buffered data.
    /// </summary>
    /// <returns>
    /// <c>true</c> if all hold data; otherwise, <c>false</c>.
    /// </returns>
    public bool AllDataPresent()
    {
        // When the array is null, empty or holds an invalid output, the loop is skipped and this
        // reports true.
        if (_allOutputs != null && HasValidOutputs())
            foreach (AudioOutput ao in _allOutputs)
                if (ao.Data == null)
                    return false;

        return true;
    }

    #endregion

    #region Accessors

    /// <summary>
    /// Gets all outputs.
    /// </summary>
    /// <returns>The array of <see cref="UMP.AudioOutput"/>`s.</returns>
    public AudioOutput[] GetOutputs()
    {
        // Returns the stored array itself, so writing into it changes the outputs this group works
        // on.
        return _allOutputs;
    }

    /// <summary>
    /// Gets all outputs.
    /// </summary>
    /// <returns>The array of <see cref="UMP.AudioOutput"/>`s.</returns>
    public AudioOutput[] OutputsArray()
    {
        // Returns the stored array itself, so writing into it changes the outputs this group works
        // on.
        return _allOutputs;
    }

    /// <summary>
    /// Gets all sources.
    /// </summary>
    /// <returns>The <see cref="AudioSource"/>`s of all outputs.</returns>
    public AudioSource[] GetAudioSources()
    {
        List<AudioSource> res = new List<AudioSource>();

        // Sources come back in output order; a null or invalid group gives an empty array, never
        // null.
        if (_allOutputs != null && HasValidOutputs())
            foreach (AudioOutput ao in _allOutputs)
                res.Add(ao.AudioSource);

        return res.ToArray();
    }

    /// <summary>
    /// Gets all sources.
    /// </summary>
    /// <returns>The <see cref="AudioSource"/>`s of all outputs.</returns>
    public AudioSource[] CollectAudioSources()
    {
        List<AudioSource> res = new List<AudioSource>();

        // Sources come back in output order; a null or invalid group gives an empty array, never
        // null.
        if (_allOutputs != null && HasValidOutputs())
            foreach (AudioOutput ao in _allOutputs)
                res.Add(ao.AudioSource);

        return res.ToArray();
    }

    #endregion

    #region Listeners

    /// <summary>
    /// Adds the listener.
    /// </summary>
    /// <param name="method">The method to subscribe.</param>
    public void AddAudioFilterListener(Action<int, float[], AudioOutput.AudioChannels> method)
    {
        // With an invalid group nothing is subscribed, and no output receives the listener.
        if (_allOutputs == null || !HasValidOutputs())
            return;

        // Each call adds the delegate again, so subscribing the same method twice makes it run
        // twice per callback.
        foreach (AudioOutput ao in _allOutputs)
            ao.AudioFilterReadListener += method;
    }

    /// <summary>
    /// Adds the listener.
    /// </summary>
    /// <param name="method">The method to subscribe.</param>
    public void SubscribeAudioFilterRead(Action<int, float[], AudioOutput.AudioChannels> method)
    {
        if (_allOutputs == null || !HasValidOutputs())
            return;

        // Each call adds the delegate again, so subscribing the same method twice makes it run
        // twice per callback.
        foreach (AudioOutput ao in _allOutputs)
            ao.AudioFilterReadListener += method;
    }

    /// <summary>
    /// Removes the listeners.
    /// </summary>
    public void ResetListeners()
    {
        // With an invalid group no listeners are removed from any output.
        if (_allOutputs == null || !HasValidOutputs())
            return;

        foreach (AudioOutput ao in _allOutputs)
            ao.RemoveAllListeners();
    }

    /// <summary>
    /// Removes the listeners.
    /// </summary>
    public void ClearListeners()
    {
        // With an invalid group no listeners are removed from any output.
        if (_allOutputs == null || !HasValidOutputs())
            return;

        foreach (AudioOutput ao in _allOutputs)
            ao.RemoveAllListeners();
    }

    #endregion
}
