// The sound builder's other name in the game's files: one type, two names.
global using HandlerAudio = OBTAVEL.Audio.AudioHandler;
