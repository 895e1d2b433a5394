#!/usr/bin/env bash
# Starts the app as a user would on a device: builds everything, starts the backend stand-in at the
# port of the app's setting Api:BaseUrl, then runs the app on the Android host stand-in's launcher
# until the end of its input. The backend stops with the launcher.
set -eu
cd "$(dirname "$0")/.."
dotnet build FieldLinkMobile.slnx -nologo -v q >/dev/null
port=$(grep -o '127\.0\.0\.1:[0-9]*' FieldLinkMobile/src/appsettings.json | cut -d: -f2)
dotnet stubs/BackendApi/bin/Debug/net10.0/BackendApi.dll --Logging:LogLevel:Default=Warning &
backend=$!
trap 'kill $backend 2>/dev/null' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
dotnet stubs/AndroidLauncher/bin/Debug/net10.0/AndroidLauncher.dll
