#!/usr/bin/env bash
# Stops what scripts/start.sh started: exactly the processes named by the pid files in the run folder
# (nginx's master process, and fastcgi-mono-server4 with its process group), then removes the pid files.
#
# Environment (optional): RUN_DIR, the run folder (default .run)
set -uo pipefail

REPO="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
RUN_DIR="${RUN_DIR:-$REPO/.run}"

say() { echo "stop.sh: $*"; }

# is_ours PID WORD: the process is alive and its command line names WORD (guards against a reused pid)
is_ours() {
  [ -r "/proc/$1/cmdline" ] && tr '\0' ' ' < "/proc/$1/cmdline" | grep -q -- "$2"
}

# stop_pidfile FILE WORD SIGNAL GROUP: signals the process (GROUP=1: its whole process group) and waits for it
stop_pidfile() {
  local file="$1" word="$2" signal="$3" group="$4" pid target i
  [ -f "$file" ] || return 0
  pid="$(tr -dc '0-9' < "$file")"
  if [ -n "$pid" ] && is_ours "$pid" "$word"; then
    target="$pid"
    if [ "$group" = "1" ] && [ "$(ps -o pgid= -p "$pid" | tr -d ' ')" = "$pid" ]; then
      target="-$pid"
    fi
    say "stopping $word (pid $pid)"
    kill "-$signal" -- "$target" 2>/dev/null || true
    for i in $(seq 1 100); do
      is_ours "$pid" "$word" || break
      sleep 0.1
    done
    if is_ours "$pid" "$word"; then
      say "$word (pid $pid) still running, killing it"
      kill -KILL -- "$target" 2>/dev/null || true
      sleep 0.5
    fi
  elif [ -n "$pid" ]; then
    say "$word (pid $pid) is not running"
  fi
  rm -f "$file"
}

stop_pidfile "$RUN_DIR/nginx.pid" nginx QUIT 0
stop_pidfile "$RUN_DIR/fastcgi-mono-server.pid" fastcgi-mono-server4 TERM 1
exit 0
